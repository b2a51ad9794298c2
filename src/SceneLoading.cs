/*
 * Loading screen that sets its skin to "SceneLoading", marks itself with the loading scene type,
 * and plays the skin's tweeners when shown or hidden. Initialisation calls the base setup and then
 * InitData, which is empty.
 */
using UnityEngine;

/// <summary>
/// Loading
/// </summary>
public class SceneLoading : SceneBase
{

    public static SceneLoading instance;

    /// <summary>
    /// Calls the base first and then names the skin to load, so the value set here is the one that
    /// applies.
    /// </summary>
    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        //加载过渡界面
        SetMainSkinPath("SceneLoading");
    }

    protected override void OnInitFront()
    {
        base.OnInitFront();
       _type = SceneType.SceneLoading;
    }

    /// <summary>
    /// Init this instance.
    /// </summary>
    /// <param name="sceneArgs">Scene arguments.</param>
    public override void OnInit(params object[] sceneArgs)
    {
        base.OnInit(sceneArgs);
        InitData();
    }

    /// <summary>
    /// Raises the showing event.
    /// </summary>
    public override void OnShowing()
    {
         // GetComponents reads only the skin's own GameObject, so tweeners on child objects are
         // not played here.
         UITweener[] tweeners = skin.GetComponents<UITweener>();
       
        Debug.Log("开始显示！" + skin.name);
        for (int i = 0; i < tweeners.Length; i++)
        {
            tweeners[i].PlayForward();
        }
    }

    /// <summary>
    /// Raises the hiding event.
    /// </summary>
    public override void OnHiding()
    {
        // Hiding plays the same tweeners back.
        UITweener[] tweeners = skin.GetComponents<UITweener>();
      
        Debug.Log("开始隐藏！" + skin.name);
        for (int i = 0; i < tweeners.Length; i++)
        {
            tweeners[i].PlayReverse();
        }
    }

    /// <summary>
    /// Inits the data.
    /// </summary>
    private void InitData()
    {
    }


    /// <summary>
    /// Raises the click event.
    /// </summary>
    /// <param name="target">Target.</param>
    protected override void OnClick(GameObject target)
    {
        base.OnClick(target);

    }
}
