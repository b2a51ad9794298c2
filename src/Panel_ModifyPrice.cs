/*
 * Dialog for editing one unit price: Open(id) fills the name and current price for that id, and
 * Btn_Modify parses the input and passes it to Price.ModifyPrice before closing.
 */
using UnityEngine;

public class Panel_ModifyPrice : PanelBase
{
    /// <summary>
    /// Set in Awake so other code can reach the dialog and call Open on it.
    /// </summary>
    public static Panel_ModifyPrice current;
    private UISprite priceSprite;
    private UILabel NameLabel;
    private UIInput PriceInputLabel;
  
    private int priceId;

    void Awake()
    {
        current = this;
    }
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_ModifyPrice;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.CenterScaleBigNomal;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_ModifyPrice");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    void InitData()
    {
        priceSprite = skin.transform.Find("bgSprite/priceIcon").GetComponent<UISprite>();
        NameLabel = skin.transform.Find("bgSprite/NameLabel").GetComponent<UILabel>();
        PriceInputLabel = skin.transform.Find("bgSprite/PriceInputLabel").GetComponent<UIInput>();
    }

    protected override void OnClick(GameObject target)
    {
        switch (target.name)
        {
            //确认修改
            case "Btn_Modify":
                Debug.Log("确认修改单价！！");
                int price;
                // Text that is not an integer, such as 12.5 or an empty field, is skipped and the
                // dialog still closes without a change.
                if (int.TryParse(PriceInputLabel.value, out price)) Price.ModifyPrice(priceId, price);
                Close();
                break;
            //关闭对话框
            case "Btn_Mask":
                Debug.Log("关闭修改单价面板！！");
                Close();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Must run before Btn_Modify is clicked, since priceId starts at 0 and is used as is.
    /// </summary>
    public void Open(int id)
    {
        priceId = id;
        NameLabel.text = Price.UnitPrice[id].Name;
        PriceInputLabel.value = Price.UnitPrice[id].Price.ToString();
    }
}
