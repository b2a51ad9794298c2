/*
 * Plain data for one price row. The full constructor assigns each field from its matching
 * parameter, and the empty one leaves numbers at 0 and strings null.
 */
using UnityEngine;


public class PriceItemData
{
    public int id;
    public int unit;
    public int total;
    public int num;
    public string name;
    public string icon;
    public int sort;

    public PriceItemData(int id, int unit, int total, int num, string name, string icon, int sort)
    {
        this.id = id;
        this.unit = unit;
        this.total = total;
        this.num = num;
        this.name = name;
        this.icon = icon;
        this.sort = sort;
    }

    public PriceItemData() { }

}
