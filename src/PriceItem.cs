/*
 * List row for one price entry. Awake caches the child widgets, setting Data copies its fields
 * into them, and a click opens the price editing panel for that entry. A static reference tracks
 * which row is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class PriceItem : MonoBehaviour
{
    private UISprite bg;
    private UISprite iconSprite;
    private UILabel itemName;
    private UILabel itemUnit;
    private UILabel itemNum;
    private UILabel itemTotal;

    /// <summary>
    /// Shared by all rows, so at most one row is recorded as selected.
    /// </summary>
    private static PriceItem lastSelected;

    public PriceItemData m_Data;
    /// <summary>
    /// 找到里程中的物件
    /// </summary>
    private void Awake()
    {
        bg = transform.Find("Bg").GetComponent<UISprite>();
        iconSprite = transform.Find("Icon").GetComponent<UISprite>();
        itemName = transform.Find("ItemName").GetComponent<UILabel>();
        itemUnit = transform.Find("ItemUnit").GetComponent<UILabel>();
        itemNum = transform.Find("ItemNum").GetComponent<UILabel>();
        itemTotal = transform.Find("ItemTotal").GetComponent<UILabel>();

    }

    public PriceItemData Data
    {
        get
        {
            return m_Data;
        }

        // Data must be set after Awake, since UpdateView uses the widgets found there.
        set
        {
            this.m_Data = value;
            UpdateView();
        }
    }

    private void UpdateView()
    {
        iconSprite.spriteName = m_Data.icon;
        // Appending an empty string turns numbers into text, e.g. 12 becomes "12".
        itemName.text = m_Data.name + "";
        itemUnit.text = m_Data.unit + "";
        itemNum.text = m_Data.num + "";
        itemTotal.text = m_Data.total + "";
    }
    private void OnClick()
    {
        Debug.Log("On Click Price Item Btn!!!" + Data.id);
        // The panel is shown first so that Panel_ModifyPrice.current exists before Open is called.
        PanelMgr.GetInstance.ShowPanel(PanelName.Panel_ModifyPrice);
        Panel_ModifyPrice.current.Open(Data.id);
    }

    public void Selected()
    {
        // Selecting another row unselects the previous one; reselecting the same row leaves it in
        // place.
        if (this != lastSelected && lastSelected != null)
        {
            lastSelected.Unselected();
        }

        lastSelected = this;
    }

    public void Unselected()
    {
        // Clears the shared selection, whichever row calls it.
        lastSelected = null;
    }
}
