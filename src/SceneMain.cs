/*
 * Main screen that sets its skin to "SceneMain", marks itself with the main scene type, and plays
 * the skin's tweeners when it is shown or hidden.
 */
using UnityEngine;

public class SceneMain : SceneBase 
{


    protected override void OnInitSkinFront()
    {
        base.OnInitSkinFront();
        // Calls the base first and then names the skin to load, so the value set here is the one
        // that applies.
        SetMainSkinPath("SceneMain");
    }

    protected override void OnInitFront()
    {
        base.OnInitFront();
        _type = SceneType.SceneMain;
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
        // Only tweeners on the skin's root object are found, because GetComponents does not search
        // children.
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
