/*
 * Edits one screen element passed as the first panel argument, showing its name, transform fields
 * and texture and pushing edits to the element's ScreenELEGroup. Change is wired to the transform
 * input but ignores events until half a second after Bind, so filling the fields cannot write
 * back. The texture button asks the PluginImageRec scene object to pick an image.
 * SetTextureToObject passes a map path, with the target, to the group.
 */
using UnityEngine;

public class Panel_Screen : PanelBase
{
    private TweenPosition container_bgTween;
    private ScreenELE target;
    private ScreenELEGroup screenGroup;
    private UILabel nameLabel;
    private UIScrollView sv;
    private TransformInput ti;
    private UIButton fileDialog;
    private string mapPath;

    /// <summary>
    /// False from Bind until SetUpdateScreen runs; every write in Change is gated on it.
    /// </summary>
    private bool canUpdateInfo;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Screen;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Screen");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    #region 初始化相关

    private void InitData()
    {
        FindObj();
        Bind();
    }

    #endregion
    private void Bind()
    {
        canUpdateInfo = false;
        UpdateInfo();
        // Cancels any Invoke still pending on this panel, so an earlier half-second timer cannot
        // enable updates early.
        CancelInvoke();
        Invoke("SetUpdateScreen", 0.5f);
        sv.ResetPosition();
    }
    private void FindObj()
    {
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();
        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();
        ti = sv.transform.Find("TransformContainer").GetComponent<TransformInput>();
        ti.OnValueChangeEvent.AddListener(Change);
        fileDialog = sv.transform.Find("FileDialog").GetComponent<UIButton>();
        EventDelegate myEvent = new EventDelegate(this,"SetTexture");
        fileDialog.onClick.Add(myEvent);
    }

    private void UpdateInfo()
    {
        // The first panel argument must be a ScreenELE; otherwise the as-cast gives null and the
        // next line throws.
        target = _panelArgs[0] as ScreenELE;
        screenGroup = target.group as ScreenELEGroup;
        nameLabel.text = target.Data.Name;
        ti.Set(target.Data.Position,target.Data.EulerAngles,target.Data.Scale);
        mapPath = target.Data.MapPath;
    }

    private void SetUpdateScreen()
    {
        canUpdateInfo = true;
    }

    private void Change()
    {
        if (!canUpdateInfo)
        {
            return;
        }
        screenGroup.Change(target, ti.posV, ti.rotV, ti.scaV);
    }

    private void SetTexture() {
         // The object is looked up by name on each click, so the scene must contain an object
         // called PluginImageRec with that component.
         GameObject.Find("PluginImageRec").GetComponent<PluginImageRec>().PickImage(this);
    }

    public override void SetTextureToObject(string mapPath)
    {
        screenGroup.Change(target, mapPath);
    }
}
