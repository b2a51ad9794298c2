using UnityEngine;

public class Panel_SideScreen : PanelBase
{
    private TweenPosition container_bgTween;
    private SideScreenELE target;
    private SideScreenELEGroup screenGroup;
    private UILabel nameLabel;
    private UIScrollView sv;
    private TransformInput ti;
    private UIButton fileDialog;
    private string mapPath;

    private OnClickButton1 subtract;

    private OnClickButton1 copyL;
    private OnClickButton1 copyR;
    private OnClickButton1 copyD;
    private OnClickButton1 copyU;

    private bool canUpdateInfo;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_SideScreen;
        _openDuration = 0.2f;
        _showStyle = PanelMgr.PanelShowStyle.DownToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_SideScreen");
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
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
    }

    #endregion
    private void Bind()
    {
        canUpdateInfo = false;
        UpdateInfo();
        CancelInvoke();
        // Updates are enabled by name 0.5 s later. CancelInvoke first clears any timer still
        // pending on this panel.
        Invoke("SetUpdateSideScreen", 0.5f);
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
        EventDelegate myEvent = new EventDelegate(this, "SetTexture");
        fileDialog.onClick.Add(myEvent);
        subtract = sv.transform.Find("Count/Subtract").GetComponent<OnClickButton1>();
        subtract.OnClickEvent.AddListener(DeleteScreen);

        copyD = sv.transform.Find("Count/AddD").GetComponent<OnClickButton1>();
        copyD.OnClickEvent.AddListener(CopyScreenD);

        copyL = sv.transform.Find("Count/AddL").GetComponent<OnClickButton1>();
        copyL.OnClickEvent.AddListener(CopyScreenL);
        copyR = sv.transform.Find("Count/AddR").GetComponent<OnClickButton1>();
        copyR.OnClickEvent.AddListener(CopyScreenR);
        copyU = sv.transform.Find("Count/AddU").GetComponent<OnClickButton1>();
        copyU.OnClickEvent.AddListener(CopyScreenU);
    }

    private void UpdateInfo()
    {
        // Must be a SideScreenELE; any other argument makes target null and the following line
        // throws.
        target = _panelArgs[0] as SideScreenELE;
        screenGroup = target.group as SideScreenELEGroup;
        nameLabel.text = target.Data.Name;
        ti.Set(target.Data.Position, target.Data.EulerAngles, target.Data.Scale);
        mapPath = target.Data.MapPath;
    }

    private void SetUpdateSideScreen()
    {
        canUpdateInfo = true;
    }


    private void SetTexture()
    {
        // The picker is found by scene object name and given this panel as the receiver.
        // SetTextureToObject forwards a path, with the target, to the group.
        GameObject.Find("PluginImageRec").GetComponent<PluginImageRec>().PickImage(this);
    }

    public override void SetTextureToObject(string mapPath)
    {
        screenGroup.Change(target, mapPath);
    }

    //复制侧屏左
    private void CopyScreenL()
    {
        // Copies go through the group with the current target. The panel closes at once, so making
        // another copy means reopening it.
        screenGroup.CopyLeft(target);
        Close();
    }
    //复制侧屏右
    private void CopyScreenR()
    {
        screenGroup.CopyRight(target);
        Close();
    }
    //复制侧屏上
    private void CopyScreenU()
    {
        screenGroup.CopyUp(target);
        Close();
    }
    //复制侧屏下
    private void CopyScreenD()
    {
        screenGroup.CopyDown(target);
        Close();
    }
    //删除侧
    private void DeleteScreen()
    {
        // When cantremove is set, the tip is shown, nothing is deleted and the panel stays open.
        if (target.Data.cantremove)
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("不能删除该屏幕");
            return;
        }
        screenGroup.Delete(target);
        Close();
    }

    private void Change()
    {
        if (!canUpdateInfo)
        {
            return;
        }
        // Sends all three transform values together, even when only one field changed.
        screenGroup.Change(target, ti.posV, ti.rotV, ti.scaV);
    }

}
