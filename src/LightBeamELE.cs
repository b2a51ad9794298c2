/*
 * Light-beam matrix element whose SetColor records the colour through the base class and paints an
 * opaque copy onto all materials of its renderers. SetIntension sets the first renderer's alpha.
 */
using UnityEngine;

/// <summary>
/// 光效矩阵
/// </summary>
public class LightBeamELE : ElementBase
{
    protected LightBeamELEData m_Data;
    public MeshRenderer[] lightColors;

    protected override void Awake()
    {
        base.Awake();
    }
    public LightBeamELEData Data
    {
        set { m_Data = value; base.Data = value; }
        get { return m_Data; }
    }
    public override void SetColor(Color color)
    {
        Color32 color_fukuan = (Color32)color;
        color_fukuan.a = 255;
        base.SetColor(color);
        foreach (var item in lightColors)
        {
            foreach (Material material in item.materials)
            {
                material.color = color_fukuan;
            }
        }
    }
    public void SetIntension(float i)
    {
        foreach (Material material in lightColors[0].materials)
        {
            Color32 color = (Color32)material.color;
            // For example, i = 127.9 keeps RGB and sets alpha to 127; the next SetColor restores
            // 255.
            material.color = new Color32(color.r, color.g, color.b, (byte)i);
        }
    }
}
