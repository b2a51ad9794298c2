/*
 * Edit panel for one background element, passed as the first panel argument. On init it finds its
 * widgets, hooks the transform inputs to Change and the file button to SetTexture, and fills the
 * fields from the element's data. Live updates are enabled half a second later. Edits are
 * forwarded to the element's BackgroundELEGroup.
 */
using UnityEngine;
using UnityEngine.Events;

public class Panel_Background : PanelBase
{
    /// <summary>
    /// 标题动画
    /// </summary>
    TweenPosition container_bgTween;

    BackgroundELE target;

    BackgroundELEGroup backgroundGroup;


    UILabel nameLabel;

    UIScrollView sv;

    TransformInput ti;

    UIButton fileDialog;

    string mapPath;


    /// <summary>
    /// False until SetUpdateBackground runs, so Change ignores input events for the first half
    /// second after binding.
    /// </summary>
    bool canUpdateInfo;

    private void InitData()
    {
        FindObj();
        Bind();
    }
    
    private void Bind()
    {
        canUpdateInfo = false;

        UpdateInfo();

        // Cancels a pending enable from an earlier bind, so the half-second delay restarts.
        base.CancelInvoke();

        // Invoked by a method name string, so renaming SetUpdateBackground stops updates from ever
        // being enabled.
        Invoke("SetUpdateBackground", 0.5f);
        sv.ResetPosition();
    }

    /// <summary>
    /// 找到里程中的物件
    /// </summary>
    private void FindObj()
    {
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();

        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();

        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();

        ti = sv.transform.Find("TransformContainer").GetComponent<TransformInput>();
        // Every value change in the transform inputs calls Change.
        ti.OnValueChangeEvent.AddListener(Change);

        fileDialog = sv.transform.Find("FileDialog").GetComponent<UIButton>();
        EventDelegate ed = new EventDelegate(this, "SetTexture");
        fileDialog.onClick.Add(ed);
    }

    private void UpdateInfo()
    {
        // The first argument must be a BackgroundELE; otherwise target is null and the next line
        // throws.
        target = _panelArgs[0] as BackgroundELE;

        backgroundGroup = target.group as BackgroundELEGroup;

        nameLabel.text = target.Data.Name;

        ti.Set(target.Data.Position, target.Data.EulerAngles, target.Data.Scale);

        mapPath = target.Data.MapPath;
    }
    private void SetUpdateBackground()
    {
        canUpdateInfo = true;
    }

    private void SetTexture()
    {
        // Requires a scene object named PluginImageRec; this panel is passed to its PickImage.
        GameObject.Find("PluginImageRec").GetComponent<PluginImageRec>().PickImage(this);
    }

    public override void SetTextureToObject(string mapPath)
    {
        // Applies a map path to the target element through its group.
        backgroundGroup.Change(target, mapPath);
    }

    private void Change()
    {
        if (!canUpdateInfo)
        {
            return;
        }

        // Sends the position plus only the x and z of scale; the y scale is not passed.
        backgroundGroup.Change(target, ti.posV, ti.scaV.x, ti.scaV.z);
    }

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Background;
        this._openDuration = 0.2f;
        this._showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        this._maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        this._cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Background");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }
}
