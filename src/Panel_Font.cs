/*
 * Editing panel for a text element, passed as the first panel argument. It fills transform,
 * colour, font size, font name and message widgets from the element. An edit to any of them calls
 * the group's Change once, carrying all the current values. Delete and copy buttons act on the
 * group and close the panel, and delete is refused for elements marked cantremove. Edits are
 * ignored for the first half second after binding.
 */
using UnityEngine;


public class Panel_Font : PanelBase
{
    TweenPosition container_bgTween;

    FontELE target;
    FontELEGroup fontGroup;

    UILabel nameLabel;
    UIScrollView sv;
    #region 初始化游戏前数据
    TransformInput ti;
    ColorPicker colorType;
    InputLabel fontSize;
    UIPopupList fontType;
    UIInput welcomeText;
    OnClickButton1 delete;
    OnClickButton1 copy;

    /// <summary>
    /// SetUpdateFont sets this true through the delayed Invoke in Bind; Change returns early while
    /// it is false.
    /// </summary>
    bool canUpdateInfo;

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Font;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    #endregion
    #region 初始化皮肤前数据
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Font");//设置皮肤
    }
    #endregion
    #region 初始化(transform)
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="sceneArgs">场景参数</param>
    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }
    /// <summary>
    /// 初始化物体数据
    /// </summary>
    void InitData()
    {
        FindObj();
        Bind();
    }
    #endregion

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void Bind()
    {
        // The gate is closed before the widgets are filled and any earlier pending Invoke is
        // cancelled, so writing the values does not call the group.
        canUpdateInfo = false;
        UpdateInfo();
        CancelInvoke();
        Invoke("SetUpdateFont", 0.5f);

        sv.ResetPosition();
    }
    void FindObj()
    {
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();
        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();
        ti = sv.transform.Find("TransformContainer").GetComponent<TransformInput>();
        ti.OnValueChangeEvent.AddListener(Change);
        colorType = sv.transform.Find("Color").GetComponent<ColorPicker>();
        colorType.OnValueChangeEvent.AddListener(Change);
        fontSize = sv.transform.Find("FontSize").GetComponent<InputLabel>();
        fontSize.OnValueChangeEvent.AddListener(Change);
        fontType = sv.transform.Find("FontType").GetComponent<UIPopupList>();
        // The popup list calls Change when a choice is made. The message input calls it only on
        // submit, so typing alone does not update the element.
        EventDelegate ed = new EventDelegate(this, "Change");
        fontType.onChange.Add(ed);
        welcomeText = sv.transform.Find("WelcomeText").Find("Input").GetComponent<UIInput>();
        EventDelegate ed2 = new EventDelegate(this, "Change");
        welcomeText.onSubmit.Add(ed2);
        delete = sv.transform.Find("Count").Find("Subtract").GetComponent<OnClickButton1>();
        delete.OnClickEvent.AddListener(Delete);
        copy = sv.transform.Find("Count").Find("Copy").GetComponent<OnClickButton1>();
        copy.OnClickEvent.AddListener(Copy);
    }
    private void UpdateInfo()
    {
        target = _panelArgs[0] as FontELE;
        fontGroup = target.group as FontELEGroup;

        nameLabel.text = "灯箱字";
        ti.Set(target.Data.Position, target.Data.EulerAngles, target.Data.Scale);
        colorType.isWorking = false;
        colorType.SetColor(target.Data.Color);
        // Change casts this value back to int, so a size of 24.6 is sent as 24.
        fontSize.value = target.Data.fontSize;
        fontSize.valueLabel.text = target.Data.fontSize.ToString();
        fontType.value = target.Data.fontName;
        welcomeText.value = target.Data.message;
    }
    private void SetUpdateFont()
    {
        canUpdateInfo = true;
    }

    public void Delete()
    {
        // A protected text element shows a tip and is left in place, and the panel stays open.
        if (target.Data.cantremove)
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("不能删除该字");
            return;
        }
        fontGroup.Delete(target);
        Close();
    }
    public void Copy()
    {
        fontGroup.Copy(target);
        Close();
    }
    void Change()
    {
        if (!canUpdateInfo) return;
        Color colora = colorType.isWorking ? colorType.value : target.Data.Color;
        // Scale from the transform input is not sent; text, font name, size, colour, position and
        // rotation are.
        fontGroup.Change(target, welcomeText.value, fontType.value, (int)fontSize.value, colora, ti.posV, ti.rotV);
    }
}
