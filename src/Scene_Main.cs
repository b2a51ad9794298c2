/*
 * Runs the main entry scene. Initialization records a use with Register. Clicking the background
 * checks the registration and either sends the user to login, or shows the remaining uses and,
 * after a delay, loads data and opens the working panels.
 */
using UnityEngine;
using System;

public class Scene_Main : SceneBase  {

    public Scene_Main ()
    {

    }
    private float EndTime = 0.0f;

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        this.SetMainSkinPath ("Scene/Scene_Main");
    }
    protected override void OnInitFront()
    {
        base.OnInitFront();
        this._type = SceneType.Scene_Main;
    }

    public override void OnInit(params System.Object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        this.InitData ();
    }
    public override void OnShowing()
    {

    }
    public override void OnHiding()
    {

    }

    //初始化数据
    private void InitData()
    {
        Register.Use();
    }


    //找寻对象
    private void FindObj()
    {

    }
    protected override void OnClick(GameObject target)
    {
        switch (target.name)
        {
            case "Btn_Loding_bg":
                // Disables the collider so repeated clicks cannot start Trial twice.
                target.GetComponent<BoxCollider>().enabled = false;
                Trial();
                break;
        }
    }

    //企业试用版本
    private void Trial()
    {
        bool isShow = false;

        
        isShow=Register.IsValid();
        RegisterStr rs = Register.GetInfo();

        // Remaining uses; for example, numMax 10 and useNum 3 give "7".
        string num = (rs.numMax - rs.useNum).ToString();
        if (!isShow)
        {
            PanelMgr.GetInstance.ShowPanel(PanelName.Panel_Login);
            SceneMgr.GetInstance.HideCurrentScene();
        }
        else
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("剩余使用次数: " + num+" 次！");
            // loadDsyFile is called by name after 1.2 seconds, so renaming it would silently break
            // this call.
            Invoke("loadDsyFile", 1.2f);

        }

    }
    /// <summary>
    /// 打开显示面板同时打开
    /// 签约，IO，末端控制器，AR面板
    /// </summary>
    private void OpenPanel()
    {
        var d = PanelMgr.GetInstance;
        d.ShowPanel(PanelName.Panel_Price);
        d.ShowPanel(PanelName.Panel_IO);
        d.ShowPanel(PanelName.Panel_Toggle, true);
        d.ShowPanel(PanelName.Panel_Ar);
    }

    protected void HideThisScene()
    {
        skin.GetComponent<UIPanel>().alpha = 0f;
    }
    protected void ShowThisScene()
    {
        skin.GetComponent<UIPanel>().alpha = 1f;
    }

    private void loadDsyFile()
    {
        // Data is loaded only once; if it is already loaded, a retry tip is shown instead, but the
        // scene is still hidden and the panels opened either way.
        if (!DataMgr.IsInited)
        {
            DataMgr.GetInstance.LoadDsyFile(true, string.Empty);
        }
        else
        {
            LogicMgr.GetInstance.GetLogic<LogicTips>().AddTips("退出重试！");
        }
        SceneMgr.GetInstance.HideCurrentScene();
        this.OpenPanel();
    }

}
