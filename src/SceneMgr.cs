/*
 * Keeps a single current scene: showing one destroys the previous, builds a GameObject under UI
 * Root, adds the component whose type has the enum member's name, then loads its skin, initializes
 * and shows it.
 */
using System;
using UnityEngine;

/// <summary>
/// 场景管理器: shows one scene at a time under "UI Root".
/// </summary>
public class SceneMgr
{
    static SceneMgr instance;
    SceneBase current;

    public static SceneMgr GetInstance
    {
        get { return instance ?? (instance = new SceneMgr()); }
    }

    public void ShowScene(SceneType sceneType, params object[] sceneArgs)
    {
        HideCurrentScene();
        GameObject go = new GameObject(sceneType.ToString());
        go.transform.SetParent(GameObject.Find("UI Root").transform, false);
        current = (SceneBase)go.AddComponent(Type.GetType(sceneType.ToString()));
        // CreateSkin runs before OnInit, so OnInit can use the loaded skin.
        current.CreateSkin();
        current.OnInit(sceneArgs);
        current.OnShowing();
    }

    public void HideCurrentScene()
    {
        if (current == null)
        {
            return;
        }
        current.OnHiding();
        UnityEngine.Object.Destroy(current.gameObject);
        current = null;
    }
}
