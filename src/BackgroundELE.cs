/*
 * Background element: besides the base material, a newly loaded map texture also goes onto the
 * first mesh renderer, and the Data setter fills m_Data before the base setter runs ChangeItem.
 */
using UnityEngine;

public class BackgroundELE : ElementBase
{
    protected BackgroundELEData m_Data;
    public MeshRenderer[] mesh;
    public Transform hudTran;
    protected override void Awake()
    {
        base.Awake();
    }

    public BackgroundELEData Data
    {
        set { m_Data = value; base.Data = value; }
        get { return m_Data; }
    }
    public override Texture2D SetMap(string mapPath)
    {
        Texture2D tex2D = base.SetMap(mapPath);
        if (tex2D != null)
        {
            mesh[0].material.mainTexture = tex2D;
        }
        return tex2D;
    }
}
