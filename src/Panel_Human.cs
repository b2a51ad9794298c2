/*
 * Edits one human element picked in the scene. On init it finds the bottom container's controls,
 * fills them from the element's data, and wires the transform input, texture picker, delete button
 * and copy button. Every edit goes through the element's HumanELEGroup, which does the actual
 * change, copy or delete. A flag set half a second after binding keeps Change from writing back to
 * the group while the controls are still being filled. Delete and copy close the panel afterwards.
 */
using Newtonsoft.Json;
using UnityEngine;
using LitJson;

public class Panel_Human : PanelBase {

    //界面中包含元素

    //渐渐显形的控件(动画控件)
    private TweenPosition container_bgTween;
    //创建的对象 touchInfo
    private HumanELE target;
    private HumanELEGroup humanGroup;

    //界面上显示的信息
    private UILabel nameLabel;
    private UIScrollView sv;    //滚动视图
    private TransformInput ti;
    private UIButton fileDialog;
    private OnClickButton1 subtract;
    private OnClickButton1 copy;

    private string mapPath;

    //是否更新信息
    private bool canUpdateInfo;

    //Texture类型
    private Texture2D tex;

    //初始化加载的皮肤
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Human;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Human");
    }

    /// <summary>
    /// 初始化时调用
    /// PanelMgr中OnPanelTransparent方法调用此方法
    /// </summary>
    /// <param name="sceneArgs"></param>
    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    //初始化数据,绑定控件
    void InitData()
    {
        FindObj();
        Bind();
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
    }


    /// <summary>
    /// Order matters here: the flag is cleared before UpdateInfo writes into the transform input.
    /// Then every pending Invoke on this component is cancelled so an earlier timer cannot
    /// re-enable updates early, and SetUpdateHuman is scheduled 0.5 s later.
    /// </summary>
    void Bind()
    {
        canUpdateInfo = false;
        UpdateInfo();
        CancelInvoke();
        Invoke("SetUpdateHuman", 0.5f);
        sv.ResetPosition();
    }


    void Start()
    {

    }

    //每次把scrollView挪出去后再挪进来 要重新获取一下UI资源
    //找到控件对象
    void FindObj()
    {
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();
        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();
        ti = sv.transform.Find("TransformContainer").GetComponent<TransformInput>();
        ti.OnValueChangeEvent.AddListener(Change);

        //文件选择器
        fileDialog = sv.transform.Find("FileDialog").GetComponent<UIButton>();
        EventDelegate ed = new EventDelegate(this, "SetTexture");
        this.fileDialog.onClick.Add(ed);

        //删除
        subtract = sv.transform.Find("Count").transform.Find("Subtract").GetComponent<OnClickButton1>();
        subtract.OnClickEvent.AddListener(Delete);

        //复制
        copy = sv.transform.Find("Count").transform.Find("Copy").GetComponent<OnClickButton1>();
        copy.OnClickEvent.AddListener(Copy);
    }

    //更新信息
    void UpdateInfo()
    {
        // _panelArgs[0] must be a HumanELE; the as cast gives null for anything else, and the
        // following line would then throw.
        target = _panelArgs[0] as HumanELE;
        humanGroup = target.group as HumanELEGroup;
        nameLabel.text = target.Data.Name;
        ti.Set(target.Data.Position, target.Data.EulerAngles, target.Data.Scale);
        mapPath = target.Data.MapPath;
    }

    private void SetTexture()
    {
        // Looks up the PluginImageRec object by name on each click and passes this panel to
        // PickImage, so that object must exist in the scene.
        GameObject.Find("PluginImageRec").GetComponent<PluginImageRec>().PickImage(this);
    }

    /// <summary>
    /// Override of PanelBase that takes a map path and hands it to the group together with the
    /// element; unlike Change, it does not check canUpdateInfo.
    /// </summary>
    public override void SetTextureToObject(string mapPath)
    {
        //调用修改数据方法
        humanGroup.Change(target, mapPath);
    }

    void SetUpdateHuman()
    {
        canUpdateInfo = true;
    }

    void Delete()
    {
        // Locked elements only show a tip and return without closing, so the panel stays open.
        if (target.Data.cantremove)
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("不能删除该人物");
            return;
        }
        humanGroup.Delete(target);
        Close();
    }
	
	void Copy(){
		humanGroup.Copy(target);
		Close();
	}

    //当任意一个数据有变化时调用此方法
    void Change()
    {
        // Ignores value changes that arrive before the 0.5 s delay started in Bind has elapsed.
        if (!canUpdateInfo)
        {
            return;
        }

        humanGroup.Change(target, ti.posV, ti.rotV, ti.scaV);
    }
}
