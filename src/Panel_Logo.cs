/*
 * Editing panel for a logo element passed as the first panel argument. It shows the element's name
 * and transform, lets the user pick an image, and forwards scale edits and the chosen image path
 * to the element's group. As in the LED panel, edits are ignored until SetUpdateLogo opens the
 * canUpdateInfo gate half a second after the fields are filled.
 */
using UnityEngine;

public class Panel_Logo : PanelBase
{
    private TweenPosition container_bgTween;

    private LogoELE target;
    private LogoELEGroup logoGroup;
    private UILabel nameLabel;
    private UIScrollView sv;
    private TransformInput ti;
    private UIButton fileDialog;

    private string mapPath;

    private bool canUpdateInfo;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Logo;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Logo");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);

        InitData();
    }

    void InitData()
    {
        FindObj();
        Bind();
    }

    void Bind()
    {
        canUpdateInfo = false;
        UpdateInfo();
        CancelInvoke();
        Invoke("SetUpdateLogo", 0.5f);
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
        // The NGUI EventDelegate calls SetTexture by name on this panel when the button is
        // clicked.
        EventDelegate ed = new EventDelegate(this, "SetTexture");
        fileDialog.onClick.Add(ed);
    }

    void UpdateInfo()
    {
        target = _panelArgs[0] as LogoELE;
        logoGroup = target.group as LogoELEGroup;

        nameLabel.text = target.Data.Name;
        ti.Set(target.Data.Position, target.Data.EulerAngles, target.Data.Scale);
        mapPath = target.Data.MapPath;

    }
    void SetTexture()
    {
        // Looks up the image picker by scene object name on every click and passes this panel to
        // it.
        GameObject.Find("PluginImageRec").GetComponent<PluginImageRec>().PickImage(this);
    }
    /// <summary>
    /// Receives an image path and applies it to the element through the group.
    /// </summary>
    public override void SetTextureToObject(string mapPath)
    {
        logoGroup.Change(target, mapPath);
    }
    void SetUpdateLogo()
    {
        canUpdateInfo = true;
    }
    /// <summary>
    /// Only the X component of the scale input is sent, so position, rotation and the other scale
    /// axes typed here do not reach the group.
    /// </summary>
    void Change()
    {
        if (!canUpdateInfo) return;
        logoGroup.Change(target, ti.scaV.x);
    }
}
