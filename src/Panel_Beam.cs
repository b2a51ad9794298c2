/*
 * Settings panel whose single switch toggles the beam lights. It sets itself up as an uncached
 * panel that slides up with an alpha mask, then finds the switch under the tweened ToggleWidget.
 * Each change of that switch calls ChangeBeamLight on the four beam light groups in turn.
 */
using UnityEngine;

public class Panel_Beam : PanelBase
{
    TweenPosition tween;

    SwitchButton GS;

    bool isFind;//是否已经找过
    #region 初始化游戏前数据
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Beam;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.UpToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    #endregion
    #region 初始化皮肤前数据
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Beam");//设置皮肤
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
        tween = skin.transform.Find("ToggleWidget").GetComponent<TweenPosition>();

        GS = tween.transform.Find("GS").GetComponent<SwitchButton>();
        // Clearing the listeners first means a panel that is initialised again still calls
        // OnClickGSBtn only once per switch change.
        GS.OnValueChangeEvent.RemoveAllListeners();
        GS.OnValueChangeEvent.AddListener(OnClickGSBtn);

    }
    #endregion

    #region 脚本按钮执行事件

    public void OnClickGSBtn()
    {

        // The four groups are reached through their static current references, so each must be set
        // when the switch changes or the call throws.
        LightBeamELEGroup.current.ChangeBeamLight();
        LightBeam1ELEGroup.current.ChangeBeamLight();
        LightBeam2ELEGroup.current.ChangeBeamLight();
        LightBeam3ELEGroup.current.ChangeBeamLight();

    }
    
    #endregion

}
