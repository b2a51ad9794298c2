/*
 * Screen element that keeps its typed data in step with the base data and shows a loaded map on
 * the screen mesh under curveScreen.
 */
using UnityEngine;

public class ScreenELE : ElementBase
{
    protected ScreenELEData m_Data;
    public GameObject curveScreen;
    public Transform hudTran;

    protected override void Awake()
    {
        base.Awake();
    }

    public override Texture2D SetMap(string mapPath)
    {
        var texture = base.SetMap(mapPath);
        // A null texture from the base load leaves the current map. Otherwise the first Renderer
        // found on curveScreen or below receives it.
        if(texture != null)
        {
            curveScreen.GetComponentInChildren<Renderer>().material.mainTexture = texture;
        }
        return texture;
    }
    public ScreenELEData Data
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
}
