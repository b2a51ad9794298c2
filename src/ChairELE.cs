/*
 * Chair element whose colour drives emission on shared materials rather than the base material. It
 * has a second renderer and two child objects, siDai and bei, that can be shown or hidden on their
 * own.
 */
using UnityEngine;

public class ChairELE : ElementBase
{
    protected ChairELEData m_Data;
    public const float WIDTH = 0.5f;
    public const string MODEL = "Element/Chair";
    public MeshRenderer[] chairColors;
    public ChairMatrixData row;
    public ChairMatrixData column;
    public GameObject siDai;
    public GameObject bei;
    protected override void Awake()
    {
        base.Awake();
    }
    public ChairELEData Data
    {
        set { m_Data = value; base.Data = value; }
        get { return m_Data; }
    }
    /// <summary>
    /// Replaces the base behaviour, so data.Color and m_Mat are left unchanged. Emission is the
    /// colour times 0.4, e.g. white becomes (0.4, 0.4, 0.4, 0.4). sharedMaterials edits the shared
    /// assets, so every renderer using them changes as well.
    /// </summary>
    public override void SetColor(Color color)
    {
        if (m_Data == null)
        {
            return;
        }
        foreach (Material material in chairColors[0].sharedMaterials)
        {
            material.SetColor("_EmissionColor", color * 0.4f);
        }

    }
    /// <summary>
    /// Uses the same 0.4 emission scaling, applied to the second renderer's shared materials.
    /// </summary>
    public void SetSiDaiColor(Color color)
    {
        if (m_Data == null)
        {
            return;
        }
        foreach (Material material in chairColors[1].sharedMaterials)
        {
            material.SetColor("_EmissionColor", color * 0.4f);
        }
    }
    public void SetSiDaiActive(bool isShowSiDai)
    {
        siDai.SetActive(isShowSiDai);
    }
    public void SetBei(bool isShowBei)
    {
        bei.SetActive(isShowBei);
    }
}
