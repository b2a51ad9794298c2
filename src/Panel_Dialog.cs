/*
 * Plain dialog panel with no data of its own. It sets itself up as an uncached panel that slides
 * in from the left with an alpha mask and loads its skin. Its only behaviour is closing when
 * Btn_Close is clicked.
 */
using UnityEngine;

public class Panel_Dialog : PanelBase
{


    #region 初始化游戏前数据
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Dialog;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.LeftToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    #endregion
    #region 初始化皮肤前数据
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Dialog");//设置皮肤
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

    }
    #endregion
    #region 按钮事件管理
    protected override void OnClick(GameObject target)
    {
        // Clicks are matched on the clicked object's name, so the close button in the skin must be
        // named exactly Btn_Close; any other name does nothing.
        switch (target.name)
        {
            case "Btn_Close":
                Close();
                break;
        }
    }
    #endregion
}
