/*
 * Logo element that shows a loaded map on its first renderer and sets the glow colour on its
 * second, while keeping its typed data and the base data as one object.
 */
using UnityEngine;

public class LogoELE : ElementBase
{
    protected LogoELEData m_Data;

    public MeshRenderer[] mesh;
    public Transform hudTran;

    protected override void Awake()
    {
        base.Awake();
    }

    public LogoELEData Data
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
    public override Texture2D SetMap(string mapPath)
    {
        var texture = base.SetMap(mapPath);
        if (texture != null)
        {
            // mesh[0] shows the logo map; a null texture from the base load leaves the previous
            // map in place.
            mesh[0].material.mainTexture = texture;
        }
        return texture;
    }
    public override void SetColor(Color color)
    {
        if (m_Data == null)
        {
            return;
        }
        // mesh[1] carries the glow, set to 40% of the colour on each of its materials, so both
        // mesh entries must exist.
        foreach (var mat in mesh[1].materials)
        {
            mat.SetColor("_EmissionColor", color * 0.4f);
        }
    }
}
