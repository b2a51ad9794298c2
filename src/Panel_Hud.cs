/*
 * Panel that creates floating labels. On init it loads the HudPre prefab, and GetHud copies it
 * under this panel, sets the copy's text and points its UIFollowTarget at a given transform. Awake
 * stores the instance in a public static field where other code can reach it.
 */
using UnityEngine;

public class Panel_Hud : PanelBase
{
    public GameObject hudPre;
    public static Panel_Hud instance;

    #region 初始化游戏前数据
    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = PanelName.Panel_Hud;
        _openDuration = 0.5f;
        _showStyle = PanelMgr.PanelShowStyle.Nomal;
        _maskStyle = PanelMgr.PanelMaskSytle.Alpha;
        _cache = false;
    }
    #endregion

    #region 初始化皮肤前数据
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        SetMainSkinPath("Panel/Panel_Hud");//设置皮肤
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

    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// 初始化物体数据
    /// </summary>
    void InitData()
    {
        // hudPre is loaded only here, so GetHud needs the panel to have been initialised first.
        hudPre = ResourceMgr.GetInstance.Load<GameObject>("Element/HudPre", true);
    }

    #endregion

    public GameObject GetHud(Transform target, string text)
    {
        // Each call makes a new object at the panel's origin, scaled to 0.15, and returns it;
        // nothing here destroys it.
        GameObject go = Instantiate(hudPre, transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one * 0.15f;
        UILabel label = go.GetComponent<UILabel>();
        label.text = text;
        UIFollowTarget uft = go.GetComponent<UIFollowTarget>();
        uft.target = target;
        return go;
    }
}
