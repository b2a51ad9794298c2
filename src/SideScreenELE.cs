/*
 * Side screen element that shows a loaded map on the material of its first child renderer, while
 * keeping its typed data and the base data as one object.
 */
using UnityEngine;

public class SideScreenELE : ElementBase
{
    protected SideScreenELEData m_Data;
    protected Material m_ScreenMat;

    public Transform hudTran;

    protected override void Awake()
    {
        // The material is fetched once, before base.Awake runs, so every later SetMap replaces the
        // texture on that same material.
        m_ScreenMat = GetComponentInChildren<Renderer>().material;
        base.Awake();
    }

    public override Texture2D SetMap(string mapPath)
    {
        var texture = base.SetMap(mapPath);
        if (texture != null)
        {
            m_ScreenMat.mainTexture = texture;
        }
        return texture;
    }
    public SideScreenELEData Data
    {
        get
        {
            return m_Data;
        }

        set
        {
            m_Data = value;
            base.Data = value;
        }
    }
}
