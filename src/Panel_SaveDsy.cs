/*
 * Asks for a design file name and saves the current project under it through DataMgr. Clicking the
 * mask closes the panel without saving. An empty name shows a tip and keeps the panel open so the
 * user can type one.
 */
using UnityEngine;

public class Panel_SaveDsy : PanelBase
{
    private UIInput dsyNameInput;

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_SaveDsy;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.CenterScaleBigNomal;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_SaveDsy");
    }

    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    #region 初始化相关

    private void InitData()
    {
        dsyNameInput = skin.transform.Find("DsyName_Input").GetComponent<UIInput>();
    }

    #endregion

    #region 按钮响应

    protected override void OnClick(GameObject target)
    {
        switch (target.name)
        {
            case "Btn_Mask":
                Close();
                break;
            case "Btn_Save":
                // IsNullOrEmpty treats a null value and an empty string alike; a name made only of
                // spaces passes this check.
                if (string.IsNullOrEmpty(dsyNameInput.value))
                {
                    LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("文件名不能为空!");
                }
                else
                {
                    // The save result only decides which tip is shown; the panel closes after
                    // either outcome.
                    bool success= DataMgr.GetInstance.saveProjectToFileName(dsyNameInput.value);
                    if (success)
                    {
                        LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("保存成功!");
                    }
                    else
                    {
                        LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("保存失败!");
                    }
                    Close();
                }
                break;
        }
    }
    #endregion
}
