/*
 * LED element that tints every material of each renderer in lightColors with the given colour at
 * full opacity, ignoring calls made before its data is set.
 */
using UnityEngine;

public class LightLedELE : ElementBase
{
    protected LightLedELEData m_Data;

    public MeshRenderer[] lightColors;

    protected override void Awake()
    {
        base.Awake();
    }

    public LightLedELEData Data
    {
        get
        {
            return m_Data;
        }

        set
        {
            // Keeps the typed field and the base Data pointing at the same object.
            m_Data = value;
            base.Data = value;
        }
    }
    /// <summary>
    /// 设置颜色
    /// </summary>
    /// <param name="color"></param>
    public override void SetColor(Color color)
    {
        if (m_Data == null)
        {
            return;
        }
        // Alpha is forced to 255 after the Color32 conversion, so a transparent input still yields
        // an opaque tint.
        Color32 temp = color;
        temp.a = 255;
        foreach (var lightColor in lightColors)
        {
            foreach (var mat in lightColor.materials)
            {
                mat.color = temp;
            }
        }
    }
}
