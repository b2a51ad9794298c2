/*
 * Human figure element whose loaded map also goes to m_HumanMat. That field is static and each
 * instance's Awake overwrites it, so every instance writes to the material of the last one
 * awakened.
 */
using UnityEngine;

public class HumanELE : ElementBase
{
    protected HumanELEData m_Data;
    public static Material m_HumanMat;
    public Transform hudTran;
    protected override void Awake()
    {
        m_HumanMat = GetComponentInChildren<Renderer>().material;
        base.Awake();
    }
    public HumanELEData Data
    {
        set { m_Data = value; base.Data = value; }
        get { return m_Data; }
    }
    public override Texture2D SetMap(string mapPath)
    {
        Texture2D tex2D = base.SetMap(mapPath);
        if (tex2D != null)
        {
            m_HumanMat.mainTexture = tex2D;
        }
        return tex2D;
    }
}
