/*
 * Stage element whose glow colour, unit count and scale come from its typed data.
 * GetChangeUnitCount feeds the per-element sum in ElementManager.
 */
using UnityEngine;

public class StageElE : ElementBase
{
    protected StageELEData m_Data;
    public Transform hudTran;
    public MeshRenderer[] mesh;
    public StageELEData Data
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
    protected override void Awake()
    {
        base.Awake();
    }

    public override void ChangeItem()
    {
        base.ChangeItem();
    }

    public override void SetColor(Color color)
    {
        // Calls made before Data is assigned are ignored; afterwards emission is 40% of the colour
        // on each material of the first renderer.
        if (m_Data == null)
        {
            return;
        }
        foreach (var mat in mesh[0].materials)
        {
            mat.SetColor("_EmissionColor", color * 0.4f);
        }
    }

    public override int GetChangeUnitCount()
    {
        // The product is truncated once, so x 2.5 and z 3 give 7. Data must be set.
        return (int)(m_Data.Scale.x * m_Data.Scale.z);
    }

    public override void SetScale(Vector3 scale)
    {
        // A y below 0.1 becomes 0.01, so 0.05 turns into 0.01 while 0.1 stays. The same clamped
        // value goes to the data, the transform and the base.
        m_Data.Scale = new Vector3(scale.x, scale.y < 0.1f ? 0.01f : scale.y, scale.z);
        transform.localScale = m_Data.Scale;
        base.SetScale(m_Data.Scale);
    }
}
