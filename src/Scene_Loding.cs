/*
 * Defines the loading scene. During initialization it sets its skin path and scene type. A click
 * on its background button opens the login panel and hides the current scene.
 */
using UnityEngine;

public class Scene_Loding : SceneBase {
    private bool isShow=false;
    public Scene_Loding ()
    {

    }

    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        this.SetMainSkinPath ("Scene/Scene_Loding");
    }
    protected override void OnInitFront()
    {
        base.OnInitFront();
        this._type = SceneType.Scene_Loding;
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
                PanelMgr.GetInstance.ShowPanel(PanelName.Panel_Login);
                SceneMgr.GetInstance.HideCurrentScene();
                break;
        }
    }




    protected void HideThisScene()
    {
        // Only sets the UI panel's alpha, so the skin stays active while invisible; ShowThisScene
        // restores full opacity.
        skin.GetComponent<UIPanel>().alpha = 0f;
    }
    protected void ShowThisScene()
    {
        skin.GetComponent<UIPanel>().alpha = 1f;
    }
}
