/*
 * LED face-light element. After data is set, SetColor paints each material of its renderers with
 * the colour and alpha 255.
 */
using UnityEngine;

/// <summary>
/// 面光源led
/// </summary>
public class LightLed1ELE : ElementBase
{
    protected LightLed1ELEData m_Data;
    public MeshRenderer[] lightColors;
    protected override void Awake()
    {
        base.Awake();
    }
    public LightLed1ELEData Data
    {
        set { m_Data = value; base.Data = value; }
        get { return m_Data; }
    }

    public override void SetColor(Color color)
    {
        // Returns while m_Data is null. The base class is bypassed, so the stored data colour
        // stays unchanged.
        if (m_Data == null)
        {
            return;
        }
        Color32 color_fukuan = (Color32)color;
        color_fukuan.a = 255;
        foreach (var item in lightColors)
        {
            foreach (Material material in item.materials)
            {
                material.color = color_fukuan;
            }
        }
    }
}
