/*
 * Panel with two switches. FZ shows or hides the HUD container, and GS calls ChangeBeamLight on
 * the current instance of four light-beam groups. When it is opened with true as its first
 * argument, it starts a label countdown 0.6 seconds after opening and quits the application when
 * the countdown ends.
 */
using System.Collections;
using System.Collections.Generic;
using Frameworks.Tool;
using UnityEngine;

public class Panel_Toggle : PanelBase
{
     Transform tween;
     SwitchButton FZ;
     SwitchButton GS;

     /// <summary>
     /// Found lazily in Update because the HUD container may not exist yet when the panel opens;
     /// OnClickFZBtn needs it to be set.
     /// </summary>
     public UIWidget hudWidget;
     bool isFind;
     bool IsTry;
     UILabel Countdown;
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Toggle;

        _openDuration = 0.5F;                                //动画时间（0表示无动画）
        _showStyle = PanelMgr.PanelShowStyle.UpToSlide;	     //面板动画风格
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;            //遮罩风格
        _cache = false;                                         //是否缓存

    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        //此处重置Skin就可以
        SetMainSkinPath("Panel/Panel_Toggle");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);

        InitData();
    }

    void Update()
    {
        if (isFind)
        {
            return;
        }
        // Polled every frame until a UIWidget is found, after which isFind stops the lookups.
        hudWidget = HudManager.instance.container.GetComponent<UIWidget>();
        if (hudWidget != null)
        {
            isFind = true;
        }
    }
    /// <summary>
    /// 入口
    /// </summary>
    private void InitData()
    {
        // The first panel argument must be a bool.
        IsTry = (bool)_panelArgs[0];
        FindObj();
        if (IsTry)
        {
            Invoke("OpenCoroutine", 0.6f);
        }
    }

    /// <summary>
    /// 找众body，Child，sprite，lable等
    /// </summary>
    private void FindObj()
    {
        tween = skin.transform.Find("ToggleWidget");
        FZ = tween.Find("FZ").GetComponent<SwitchButton>();
        // Clearing the listeners first leaves each switch with a single handler.
        FZ.OnValueChangeEvent.RemoveAllListeners();
        FZ.OnValueChangeEvent.AddListener(OnClickFZBtn);
        GS = tween.Find("GS").GetComponent<SwitchButton>();
        GS.OnValueChangeEvent.RemoveAllListeners();
        GS.OnValueChangeEvent.AddListener(OnClickGSBtn);
        Countdown = tween.Find("Countdown").GetComponent<UILabel>();
    }

    public void OnClickGSBtn()
    {
        LightBeam1ELEGroup.current.ChangeBeamLight();
        LightBeam2ELEGroup.current.ChangeBeamLight();
        LightBeam3ELEGroup.current.ChangeBeamLight();
        LightBeamELEGroup.current.ChangeBeamLight();
    }

    void OpenCoroutine()
    {
        StartCoroutine(Timer(300f, Countdown));
    }

    public void OnClickFZBtn()
    {
        hudWidget.gameObject.SetActive(!hudWidget.gameObject.activeSelf);
    }

    IEnumerator Timer(float time, UILabel label)
    {
        // Runs for time = 300, 299, … 0, so the label changes 301 times, about a second apart,
        // before Application.Quit.
        while (time >= 0)
        {
            label.text = "(" + time + "s后退出)";
            yield return new WaitForSeconds(1f);
            time--;
        }
        Application.Quit();
    }
}
