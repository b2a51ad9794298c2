/*
 * Base for placeable scene elements. Assigning Data runs ChangeItem, which pushes the record's
 * scale, position, rotation, colour and map onto the object, and each setter writes both the
 * record and the local transform. Enabling and disabling report the element to ElementManager, and
 * subclasses override SetColor and SetMap to reach their own renderers.
 */
using UnityEngine;
using System;
using LitJson;

public class ElementBase : MonoBehaviour
{
    protected ElementDataBase data;
    public ElementGroup group;
    protected string cacheMapPath;

    protected Material m_Mat;
    public Action<ElementBase> OnSelectedEvent;
    public Action<ElementBase> OnUnselectEvent;
    public virtual ElementDataBase Data
    {
        get { return data; }
        set { data = value; ChangeItem(); }
    }
    protected virtual void Awake()
    {
        // Renderer.material gives this object its own material instance, taken from the first
        // Renderer found on this object or its children.
        m_Mat = GetComponentInChildren<Renderer>().material;
    }
    protected void OnEnable()
    {
        ElementManager.EnableItem(this);
    }
    protected void OnDisable()
    {
        ElementManager.DisableItem(this);
    }
    public virtual int GetChangeUnitCount()
    {
        return 1;
    }
    public virtual void SetPosition(Vector3 position)
    {
        data.Position = position;
        transform.localPosition = position;
    }
    public virtual void SetEulerAngles(Vector3 eulerAngles)
    {
        data.EulerAngles = eulerAngles;
        transform.localEulerAngles = eulerAngles;
    }
    public virtual void SetScale(Vector3 scale)
    {
        data.Scale = scale;
        transform.localScale = scale;
    }
    /// <summary>
    /// Returns null both for an empty path and for the path already loaded, so overrides that act
    /// only on a non-null result leave the current texture in place.
    /// </summary>
    public virtual Texture2D SetMap(string mapPath)
    {
        if (string.IsNullOrEmpty(mapPath)) return null;
        if (mapPath == cacheMapPath) return null;

        Texture2D tex2D = null;
        byte[] bytes = FileTool.Open(mapPath);
        if (bytes != null)
        {
            // LoadImage resizes the texture to the image's own size, so 512x512 is only the
            // starting size.
            tex2D = new Texture2D(512, 512);
            tex2D.LoadImage(bytes);
            if (m_Mat != null)
            {
                m_Mat.mainTexture = tex2D;
            }
            if (data != null)
            {
                // With data attached, the previously loaded map file is deleted before the new
                // path is recorded.
                if (!string.IsNullOrEmpty(cacheMapPath)) FileTool.Delete(cacheMapPath);
                data.MapPath = mapPath;
            }
            cacheMapPath = mapPath;
        }
        return tex2D;
    }

    public virtual void SetColor(Color color)
    {
        if (m_Mat != null)
        {
            m_Mat.color = color;
        }
        data.Color = color;
    }
    public virtual void ChangeItem()
    {
        SetScale(data.Scale);
        SetPosition(data.Position);
        SetEulerAngles(data.EulerAngles);
        SetColor(data.Color);
        SetMap(data.MapPath);
    }
    public void SendSelectedEvent()
    {
        if (OnSelectedEvent != null)
        {
            OnSelectedEvent(this);
        }
    }
    public void SendUnselectEvent()
    {
        if (OnUnselectEvent != null)
        {
            OnUnselectEvent(this);
        }
    }
}
