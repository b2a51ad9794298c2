/*
 * Data for one unit price: id, price, icon name, display name and sort order, each behind a plain
 * get/set property. ToString returns JSON from Json.NET built from the public properties, e.g.
 * {"Id":1,"Price":20,"PriceIcon":"a","Name":"b","Sort":0}.
 */
using Newtonsoft.Json;
using UnityEngine;
using LitJson;

public class UnitPriceData
{
    private int id;
    private int price;
    private string priceIcon;
    private string name;
    /// <summary>
    /// 排序
    /// </summary>
    private int sort;

    /// <summary>
    /// Leaves the numbers at 0 and the strings null until the properties are set.
    /// </summary>
    public UnitPriceData() { }
    //id属性
    public int Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }
    //单价属性
    public int Price
    {
        get
        {
            return price;
        }

        set
        {
            price = value;
        }
    }
    //图标属性
    public string PriceIcon
    {
        get
        {
            return priceIcon;
        }

        set
        {
            priceIcon = value;
        }
    }
    //名称属性
    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public int Sort
    {
        get
        {
            return sort;
        }

        set
        {
            sort = value;
        }
    }
    /// <summary>
    /// 序列化为JSON字符串
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {

        return JsonConvert.SerializeObject(this);

    }

}
