/*
 * Turns the per-id element counts published by ElementManager into priced lines and a running
 * total, using a unit price table keyed by element id that is assigned through UnitPrice. Init
 * must run before counts change for prices to follow them. Each recalculation or manual price edit
 * raises OnPriceChangeEvent, after which listeners read itemDataDict and total.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Price
{
    static Dictionary<int, UnitPriceData> s_UnitPriceData;
    public static Dictionary<int, ElementPriceItemData> itemDataDict;
    public static int total;
    public static Action OnPriceChangeEvent;

    public static Dictionary<int, UnitPriceData> UnitPrice
    {
        get
        {
            return s_UnitPriceData;
        }

        set
        {
            s_UnitPriceData = value;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        ElementManager.OnElementsInfoChangeEvent += UpdatePrict;
    }
    /// <summary>
    /// 当元素的信息修改的时候重新计算价格
    /// </summary>
    /// <param name="elementCountDict">元素种类、数量</param>
    private static void UpdatePrict(Dictionary<int,int> elementCountDict)
    {
        // Both the line dictionary and total are rebuilt from scratch, so ids that are no longer
        // counted disappear.
        itemDataDict = new Dictionary<int, ElementPriceItemData>();
        total = 0;
        foreach (var item in elementCountDict)
        {
            int itemId = item.Key;
            int itemCount = item.Value;
            // Every counted id must have an entry in UnitPrice, or the lookup throws. For example,
            // 14 units at 200 give a line total of 2800, which is added to total.
            int itemUnit = UnitPrice[itemId].Price;
            int itemTotal = itemCount * itemUnit;
            total += itemTotal;
            ElementPriceItemData elementPriceItemData = new ElementPriceItemData(itemId, itemCount, itemUnit, itemTotal);
            if (itemDataDict.ContainsKey(itemId))
            {
                itemDataDict[itemId] = elementPriceItemData;
            }
            else
            {
                itemDataDict.Add(itemId, elementPriceItemData);
            }
        }
        if(OnPriceChangeEvent != null)
        {
            OnPriceChangeEvent();
        }
    }
    /// <summary>
    /// 修改每一种物件原本的价格
    /// </summary>
    /// <param name="id"></param>
    public static void ModifyPrice(int id,int unitPrice)
    {
        Debug.Log(itemDataDict.ContainsKey(id));
        // Only ids priced in the last recalculation can be edited. itemDataDict is null until the
        // first recalculation, so one must have happened.
        if (!itemDataDict.ContainsKey(id))
        {
            return;
        }
        // The table is updated too, so the next recalculation keeps the new price.
        UnitPrice[id].Price = unitPrice;
        // total moves by the price difference times the count instead of being summed again, so 14
        // units going from 200 to 250 add 700.
        total += (unitPrice - itemDataDict[id].unit) * itemDataDict[id].count;
        itemDataDict[id].unit = unitPrice;
        itemDataDict[id].total = itemDataDict[id].count * unitPrice;
        if (OnPriceChangeEvent != null)
        {
            OnPriceChangeEvent();
        }
    }
}
