/*
 * Floor element: emission colour goes on the first mesh, while the map and a grey tint go on the
 * second mesh. floorTex can be toggled separately.
 */
using UnityEngine;

public class FloorELE : ElementBase
{
    protected FloorELEData m_Data;
    public GameObject floor;
    public GameObject floorTex;
    public MeshRenderer[] mesh;
    public Transform hudTran;
    protected override void Awake()
    {
        base.Awake();
    }
    public FloorELEData Data
    {
        set { m_Data = value; base.Data = value; }
        get { return m_Data; }
    }
    /// <summary>
    /// Skips base.SetColor, so data.Color is not updated. Emission is the colour times 0.2, written
    /// to per-renderer material instances.
    /// </summary>
    public override void SetColor(Color color)
    {
        if (m_Data == null)
        {
            return;
        }
        foreach (Material material in mesh[0].materials)
        {
            material.SetColor("_EmissionColor", color * 0.2f);
        }
    }

    public override Texture2D SetMap(string mapPath)
    {
        Texture2D tex2D = base.SetMap(mapPath);
        if (tex2D != null)
        {
            mesh[1].material.mainTexture = tex2D;
        }
        return tex2D;
    }
    public void SetIn(float floorIn)
    {
        // floorIn is read on a 0–255 scale, e.g. 128 gives a grey of about 0.502 with alpha 1.
        mesh[1].material.color = new Color(floorIn / 255, floorIn / 255, floorIn / 255);
    }
    public void SetTexActive(bool isShowTexture)
    {
        floorTex.SetActive(isShowTexture);
    }
}
