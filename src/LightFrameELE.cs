/*
 * Frame-light element whose colour goes only to the emission of its base material, scaled by 0.4,
 * without updating data.Color.
 */
using UnityEngine;
/// <summary>
/// 方框光效
/// </summary>
public class LightFrameELE : ElementBase {

    protected LightFrameELEData m_Data;
    public const string MODLE = "Element/LightFrame";

    protected override void Awake()
    {
        base.Awake();
    }
    public LightFrameELEData Data
    {
        set { m_Data = value; base.Data = value; }
        get { return m_Data; }
    }
    public override void SetColor(Color color)
    {
        m_Mat.SetColor("_EmissionColor", color*0.4f);
    }
}
