/*
 * Editing panel for one FanSong element, passed as the first panel argument. It shows the
 * element's name and transform in a TransformInput and sends position and rotation edits to the
 * element's group. Delete and copy buttons act through the group and then close the panel. Edits
 * are ignored for half a second after binding, so filling the inputs does not count as a change.
 */
using UnityEngine;


public class Panel_FanSong : PanelBase
{
    TweenPosition container_bgTween;

    FanSongELE target;
    FanSongELEGroup fanSongGroup;

    UILabel nameLabel;
    UIScrollView sv;
    #region 初始化游戏前数据
    TransformInput ti;
    OnClickButton1 subtract;
    OnClickButton1 copy;

    /// <summary>
    /// SetUpdateFanSong sets this true when Bind invokes it by name; while it is false, Change does
    /// nothing.
    /// </summary>
    bool canUpdateInfo;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_FanSong;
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
        SetMainSkinPath("Panel/Panel_FanSong");//设置皮肤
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
        // The gate is closed before UpdateInfo fills the inputs, and any pending Invoke is
        // cancelled, so binding again cannot reopen edits early.
        canUpdateInfo = false;
        UpdateInfo();
        CancelInvoke();
        Invoke("SetUpdateFanSong", 0.5f);

        sv.ResetPosition();
    }
    void FindObj()
    {
        container_bgTween = skin.transform.Find("ContainerBottom").GetComponent<TweenPosition>();
        nameLabel = skin.transform.Find("ContainerBottom/NameLabel").GetComponent<UILabel>();
        sv = skin.transform.Find("ContainerBottom/Scroll View").GetComponent<UIScrollView>();
        ti = sv.transform.Find("TransformContainer").GetComponent<TransformInput>();
        ti.OnValueChangeEvent.AddListener(Change);

        subtract = sv.transform.Find("Count").transform.Find("Subtract").GetComponent<OnClickButton1>();
        subtract.OnClickEvent.AddListener(Delete);
        copy = sv.transform.Find("Count").transform.Find("Copy").GetComponent<OnClickButton1>();
        copy.OnClickEvent.AddListener(Copy);
    }
    private void UpdateInfo()
    {
        // The first panel argument must be a FanSongELE in a FanSongELEGroup, or the member
        // accesses below throw.
        target = _panelArgs[0] as FanSongELE;
        fanSongGroup = target.group as FanSongELEGroup;

        nameLabel.text = target.Data.Name;
        ti.Set(target.Data.Position, target.Data.EulerAngles, target.Data.Scale);

    }
    private void SetUpdateFanSong()
    {
        canUpdateInfo = true;
    }
    void Delete()
    {
        // An element flagged cantremove shows a tip and the panel stays open instead of deleting
        // it.
        if (target.Data.cantremove)
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("不能删除该返送");
            return;
        }
        fanSongGroup.Delete(target);
        Close();
    }
    void Copy()
    {
        fanSongGroup.Copy(target);
        Close();
    }
    void Change()
    {
        if (!canUpdateInfo) return;
        // Only position and rotation reach the group; the scale from the input is not passed.
        fanSongGroup.Change(target, ti.posV, ti.rotV);
    }
}
