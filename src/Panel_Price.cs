/*
 * Price list panel that builds one row per entry in Price.UnitPrice, keeps a running total in
 * totalLabel, and rebuilds the rows whenever Price raises OnPriceChangeEvent. It also listens to
 * UIEvent.OnSelectedEvent, so selecting an element highlights the matching row and scrolls it into
 * view. Both subscriptions are made in InitData and removed in OnDestroy; current exposes the live
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_Price : PanelBase
{
    public static Panel_Price current;
    private UIGrid priceGrid;
    private UILabel totalLabel;
    private TweenPosition tween_Price_bg;

    private bool isShow;
    private PriceItem[] priceItems;
    private List<PriceItemData> priceItemList;
    private GameObject priceItem;
    private int sum = 0;
    bool isShowPrice = false;
    private int lastSelectId = 0;
    private string priceResourcesPath = "PriceItem/PriceItem";
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Price;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.LeftToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Price");
    }
    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);

        InitData();
    }
    void InitData()
    {
        current = this;
        tween_Price_bg = skin.transform.Find("Price_bg").GetComponent<TweenPosition>();

        totalLabel = skin.transform.Find("Btn_Total/TotalLabel").GetComponent<UILabel>();
        priceGrid = skin.transform.Find("Price_bg/Price_SV/Grid").GetComponent<UIGrid>();       //grid的初始化操作，在OnPriceChange方法中进行，重新生成后修改
        priceItemList = new List<PriceItemData>();
        // Row prefab loaded once and cloned for each row.
        priceItem = ResourceMgr.GetInstance.Load<GameObject>(priceResourcesPath);
        CreatePriceItem();
        Debug.Log("测试测试次数");
        Price.OnPriceChangeEvent += OnPriceChange;
        UIEvent.OnSelectedEvent += SelectItem;
        // Collected after CreatePriceItem so the array holds the rows just built; SelectItem
        // searches only these.
        priceItems = priceGrid.GetComponentsInChildren<PriceItem>();
    }
    private void OnDestroy()
    {
        Price.OnPriceChangeEvent -= OnPriceChange;
        UIEvent.OnSelectedEvent -= SelectItem;
    }

    protected override void OnClick(GameObject target)
    {
        switch (target.name)
        {
            case "Btn_ExportPrice":
                ExcelTool.ExportPrice();
                break;

            // Shows the list using the old flag value, then flips it: starting from false, the
            // first click hides the list and the next click shows it.
            case "Btn_Total":
                tween_Price_bg.gameObject.SetActive(isShowPrice);
                isShowPrice = !isShowPrice;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Every row starts with a count of 1, so each total equals its unit price and the label ends
    /// up showing the sum of all unit prices.
    /// </summary>
    private void CreatePriceItem()
    {
        sum = 0;
        //生成报价面板
        foreach (KeyValuePair<int, UnitPriceData> kv in Price.UnitPrice)
        {
            PriceItemData itemData1 = new PriceItemData();
            itemData1.id = kv.Value.Id;
            itemData1.icon = kv.Value.PriceIcon;
            itemData1.name = kv.Value.Name;
            itemData1.unit = kv.Value.Price;
            itemData1.num = 1;
            itemData1.total = itemData1.unit * itemData1.num;

            sum += itemData1.total;
            totalLabel.text = sum.ToString();

            GameObject p = GameObject.Instantiate(priceItem, priceGrid.transform);
            p.transform.localPosition = Vector3.zero;
            p.transform.localEulerAngles = Vector3.zero;
            p.transform.localScale = Vector3.one;
            p.GetComponent<PriceItem>().Data = itemData1;
            priceItemList.Add(itemData1);
        }
        priceGrid.Reposition();
    }
    //修改报价面板
    private void OnPriceChange()
    {
        // Recomputes each row from its current unit price and its count in Price.itemDataDict,
        // which is 0 when absent, then updates the running total.
        sum = 0;
        int length = 0;
        int count = 0;
        foreach (Transform child in priceGrid.transform)
        {
            PriceItem ItemBase = child.GetComponent<PriceItem>();

            PriceItemData p = new PriceItemData();
            p.id = ItemBase.Data.id;
            p.icon = ItemBase.Data.icon;
            p.name = ItemBase.Data.name;
            p.unit = Price.UnitPrice[ItemBase.Data.id].Price;
            if (Price.itemDataDict.ContainsKey(p.id))
            {
                p.num = Price.itemDataDict[ItemBase.Data.id].count;
            }
            else
            {
                p.num = 0;
            }

            p.total = p.unit * p.num;
            sum += p.total;
            totalLabel.text = sum.ToString();
            ItemBase.Data = p;
            priceItemList.Add(p);

            // Rows with a count of 0 are hidden, and visible rows are restacked 87 units apart in
            // child order, so the third visible row goes to y = -174. length tracks the child
            // index that matches this foreach.
            if (p.num == 0)
            {
                priceGrid.GetChild(length).gameObject.SetActive(false);
            }
            else
            {
                priceGrid.GetChild(length).gameObject.SetActive(true);
                priceGrid.GetChild(length).transform.localPosition = new Vector3(0, -87 * count, 0);
                count++;
            }

            length++;
        }
    }
    /// <summary>
    /// A null item, or one without data, selects id 0. Repeating the last id does nothing;
    /// otherwise the first row with that id is highlighted and scrolled to, and if no row matches
    /// only lastSelectId changes.
    /// </summary>
    public void SelectItem(ElementBase item)
    {
        int id = 0;
        if (null != item && null != item.Data) id = item.Data.Id;	//取得选中ID
        if (id != lastSelectId)
        {
            lastSelectId = id;
            for (int i = 0; i < priceItems.Length; i++)
            {
                if (priceItems[i].Data != null && priceItems[i].Data.id == id)
                {
                    priceItems[i].Selected();
                    scrollTo(-priceItems[i].transform.localPosition.y);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Moves the scroll view so the row offset pos lines up with it. Example: with the scroll view
    /// at y 0 and a row at y -174, pos is 174 and o is -174, so the content moves up by 174.
    /// </summary>
    void scrollTo(float pos)
    {
        float y = priceGrid.transform.parent.transform.localPosition.y;
        float o = y - pos;
        priceGrid.transform.parent.GetComponent<UIScrollView>().MoveRelative(new Vector3(0, -o));
    }
}
