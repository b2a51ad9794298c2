/*
 * Step element that glows in a given colour and keeps its typed data and the base data as one
 * object; ChangeItem does nothing.
 */
using UnityEngine;

public class StepSELE : ElementBase
{
    public static int s_Count = 0;
    protected StepSELEData m_Data;
    public MeshRenderer[] mesh;

    protected override void Awake()
    {
        base.Awake();
    }
    public override void SetColor(Color color)
    {
        // Ignored until Data is set; emission is 40% of the colour on each material of the first
        // renderer.
        if (m_Data == null)
        {
            return;
        }
        foreach (var mat in mesh[0].materials)
        {
            mat.SetColor("_EmissionColor", color * 0.4f);
        }
    }
    public StepSELEData Data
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
    public override void ChangeItem()
    {

    }
}
