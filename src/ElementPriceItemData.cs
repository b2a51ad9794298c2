/// <summary>
/// Holds one priced line built by Price: element id, counted quantity, unit price and their
/// product.
/// </summary>
public class ElementPriceItemData
{
    public int id;
    public int count;
    public int unit;
    public int total;
    public ElementPriceItemData(int id,int count,int unit,int total)
    {
        this.id = id;
        this.count = count;
        this.unit = unit;
        this.total = total;
    }
}
