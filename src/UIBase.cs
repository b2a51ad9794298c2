using UnityEngine;

/// <summary>
/// 界面基类: what panels and scenes share. A screen names its view (skin) in OnInitSkinFront; the view is
/// loaded as a child, and every object of it that carries a collider reports its clicks to OnClick.
/// </summary>
public abstract class UIBase : MonoBehaviour
{
    /// <summary>
    /// 界面实例
    /// </summary>
    protected GameObject skin;
    string skinPath;

    protected virtual void OnInitFront()
    {
    }

    protected virtual void OnInitSkinFront()
    {
    }

    protected void SetMainSkinPath(string path)
    {
        skinPath = path;
    }

    public virtual void OnShowing()
    {
    }

    public virtual void OnHiding()
    {
    }

    protected virtual void OnClick(GameObject target)
    {
    }

    /// <summary>
    /// Runs the set-up hooks and loads the skin; the managers call it once, before the first OnInit.
    /// </summary>
    public void CreateSkin()
    {
        OnInitFront();
        OnInitSkinFront();
        GameObject prefab = ResourceMgr.GetInstance.Load<GameObject>(skinPath);
        skin = Instantiate(prefab, transform);
        skin.name = prefab.name;
        foreach (Collider collider in skin.GetComponentsInChildren<Collider>(true))
        {
            UIEventListener.Get(collider.gameObject).onClick += OnClick;
        }
    }
}
