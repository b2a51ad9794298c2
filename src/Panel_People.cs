/*
 * Panel with no data of its own that only closes itself when Btn_Close is clicked.
 */
using UnityEngine;

public class Panel_People : PanelBase
{

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_People;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.LeftToSlide;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_People");
    }
    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);

        InitData();
    }
    void InitData()
    {
    }
    protected override void OnClick(GameObject target)
    {
        switch (target.name)
        {
            case "Btn_Close":
                Close();
                break;
        }
    }
}
