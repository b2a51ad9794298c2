/*
 * A slide-in toggle button that alternates between starting markerless tracking and resetting then
 * restarting it. isStart holds which of the two the next click does.
 */
using UnityEngine;

public class Panel_Start : PanelBase
{
    private TweenPosition tween;
    private UIButton startBtn;
    private GameObject enter;


    /// <summary>
    /// The field initialiser makes this true for each new instance, so its first click only starts
    /// tracking.
    /// </summary>
    private bool isStart=true;

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Start;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.RightToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Start");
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
        startBtn = tween.transform.Find("Panel_Ar").GetComponent<UIButton>();
        enter=startBtn.transform.Find("Enter").gameObject;

        EventDelegate myEvent = new EventDelegate(this,"Change");
        startBtn.onClick.Add(myEvent);
        enter.SetActive(true);
    }
    #endregion

    public void Change()
    {
        if (isStart)
        {
            VoidAR.GetInstance().startMarkerlessTracking();
        }else
        {
            MoveScript.reset();
            VoidAR.GetInstance().resetMarkerless();
            VoidAR.GetInstance().startMarkerlessTracking();
        }
        // Sequence: click 1 starts tracking; click 2 resets MoveScript and the markerless state,
        // then starts again; click 3 only starts; and so on.
        isStart = !isStart;
    }
}
