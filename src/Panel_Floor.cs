/*
 * Editing panel for a floor element, given as the first panel argument. It fills a transform
 * input, a colour picker, the FloorIn value and a texture toggle from the element and its group,
 * and sends later edits back through the group's Change. A file button starts an image pick
 * through the PluginImageRec object, and the chosen path comes back through SetTextureToObject.
 * Edits are ignored until half a second after binding.
 */
using UnityEngine;


public class Panel_Floor : PanelBase
{
    TweenPosition container_bgTween;

    FloorELE target;
    FloorELEGroup floorGroup;

    UILabel nameLabel;
    UIScrollView sv;
    #region 初始化游戏前数据
    TransformInput ti;
    UIButton fileDialog;
    ColorPicker colorType;
    InputLabel floorIn;
    UIToggle isShowTexture;
    /// <summary>
    /// UpdateInfo fills this from the element's MapPath; the texture path applied later arrives as
    /// the parameter of SetTextureToObject instead.
    /// </summary>
    string mapPath;//要贴的地图地址
    bool canUpdateInfo;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Floor;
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
        SetMainSkinPath("Panel/Panel_Floor");//设置皮肤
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
        // Same bind order as the other element panels: close the gate, fill the widgets, cancel
        // any pending reopen, then schedule SetUpdateFloor after 0.5 seconds.
        canUpdateInfo = false;
        UpdateInfo();
        CancelInvoke();
        Invoke("SetUpdateFloor", 0.5f);

        sv.ResetPosition();
    }
    void FindObj()
    {
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();
        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();
        ti = sv.transform.Find("TransformContainer").GetComponent<TransformInput>();
        ti.OnValueChangeEvent.AddListener(Change);
        fileDialog = sv.transform.Find("FileDialog").GetComponent<UIButton>();
        // Bound by method name, so SetTexture and Change must keep these names.
        EventDelegate ed = new EventDelegate(this, "SetTexture");
        fileDialog.onClick.Add(ed);
        colorType = sv.transform.Find("Color").GetComponent<ColorPicker>();
        colorType.OnValueChangeEvent.AddListener(Change);
        floorIn = sv.transform.Find("FloorIn").GetComponent<InputLabel>();
        floorIn.OnValueChangeEvent.AddListener(Change);
        isShowTexture = sv.transform.Find("IsShowTexture").GetComponent<UIToggle>();
        EventDelegate ed2 = new EventDelegate(this, "Change");
        isShowTexture.onChange.Add(ed2);
    }
    private void UpdateInfo()
    {
        target = _panelArgs[0] as FloorELE;
        floorGroup = target.group as FloorELEGroup;

        nameLabel.text = target.Data.Name;
        ti.Set(target.Data.Position, target.Data.EulerAngles, target.Data.Scale);
        mapPath = target.Data.MapPath;
        colorType.isWorking = false;
        colorType.SetColor(target.Data.Color);
        floorIn.value = target.Data.floorIn;
        floorIn.valueLabel.text = target.Data.floorIn.ToString();
        // The texture toggle shows the group's setting, while colour and FloorIn come from the
        // element itself.
        isShowTexture.value = floorGroup.Data.isShowTexture;
    }
    private void SetUpdateFloor()
    {
        canUpdateInfo = true;
    }
    void SetTexture()
    {
        // Needs a scene object named PluginImageRec; the picked image is delivered to this panel
        // later, not returned here.
        GameObject.Find("PluginImageRec").GetComponent<PluginImageRec>().PickImage(this);
    }
    public override void SetTextureToObject(string mapPath)
    {
        // This is not behind the canUpdateInfo gate, so a picked texture is applied whenever it
        // arrives.
        floorGroup.Change(target, mapPath);
    }
    void Change()
    {
        if (!canUpdateInfo) return;
        Color colora = colorType.isWorking ? colorType.value : target.Data.Color;
        // Position and scale are passed but rotation is not; the colour falls back to the
        // element's stored colour until the picker is used.
        floorGroup.Change(target, ti.posV, ti.scaV, colora, floorIn.value, isShowTexture.value);
    }
}
