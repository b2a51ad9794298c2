/*
 * LED record that adds ledWidth, hRotation and vRotation, followed by isMiddle as the last
 * constructor argument. cantremove is not a constructor argument and starts false.
 */
using UnityEngine;

public class LightLedELEData : ElementDataBase
{
    public bool cantremove;
    public bool isMiddle;
    public float ledWidth;
    public float hRotation;
    public float vRotation;

    public LightLedELEData(int id, string name, string model, int count, Vector3 scale, Vector3 position, Vector3 eulerAngles, Color32 color, string mapPath, PanelName panel, float ledWidth, float hRotation, float vRotation, bool isMiddle) : base(id, name, model, count, scale, position, eulerAngles, color, mapPath, panel)
    {
        this.ledWidth = ledWidth;
        this.hRotation = hRotation;
        this.vRotation = vRotation;
        this.isMiddle = isMiddle;
    }
}
