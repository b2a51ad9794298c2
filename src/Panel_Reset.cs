/*
 * Shows a slide-in toggle whose button resets the moved content through MoveScript and resets
 * markerless tracking in VoidAR.
 */
using UnityEngine;

public class Panel_Reset : PanelBase
{
    private TweenPosition tween;
    private UIButton resetBtn;

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Reset;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.RightToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Reset");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    #region 初始化相关

    private void InitData()
    {
        tween = skin.transform.Find("ToggleWidget").GetComponent<TweenPosition>();
        resetBtn = tween.transform.Find("Panel_Ar").GetComponent<UIButton>();
        // EventDelegate finds the handler by its name string, so Change must keep that name or the
        // click silently does nothing.
        EventDelegate myEvent = new EventDelegate(this, "Change");
        resetBtn.onClick.Add(myEvent);
    }
    #endregion

    /// <summary>
    /// MoveScript.reset runs before VoidAR.resetMarkerless. Tracking is not started again here.
    /// </summary>
    public void Change()
    {
        MoveScript.reset();
        VoidAR.GetInstance().resetMarkerless();
    }
}
