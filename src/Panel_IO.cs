/*
 * Toggles a fold-out list of buttons and opens the project open and save panels. Clicks are routed
 * to OnClick and told apart by the clicked GameObject's name.
 */
using UnityEngine;

public class Panel_IO : PanelBase
{
    private TweenPosition tween_IOWidget;
    private TweenAlpha tween_OtherBtn;
    private bool isShowIOWidget;
    private bool isShowOtherBtn;

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_IO;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.RightToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_IO");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    void InitData()
    {
        tween_IOWidget = skin.transform.Find("IOWidget").GetComponent<TweenPosition>();
        tween_OtherBtn = tween_IOWidget.transform.Find("OtherBtn").GetComponent<TweenAlpha>();
    }

    protected override void OnClick(GameObject target)
    {
        // Names not listed fall to default and are ignored.
        switch (target.name)
        {
            case "Btn_OpenList":
                // The flag flips on every click, so the first click plays the alpha tween forward
                // and the next plays it in reverse, keeping the tween and the flag in step.
                isShowOtherBtn = !isShowOtherBtn;

                if (isShowOtherBtn)
                {
                    tween_OtherBtn.PlayForward();
                }
                else
                {
                    tween_OtherBtn.PlayReverse();
                }
                break;

            case "Btn_OpenProject":
                // The data manager is reinitialised before the project selection panel is shown.
                DataMgr.GetInstance.Init();
                PanelMgr.GetInstance.ShowPanel(PanelName.Panel_SelectDsy);
                break;

            case "Btn_SaveProject":
                PanelMgr.GetInstance.ShowPanel(PanelName.Panel_SaveDsy);
                break;

            default:
                break;
        }
    }
}
