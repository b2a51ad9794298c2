/*
 * LED record that adds ledWidth, hRotation and vRotation, passed in that order after the base
 * values. It has no isMiddle flag, and cantremove starts false.
 */
using UnityEngine;

public class LightLed1ELEData : ElementDataBase
{
    public bool cantremove;
    public float ledWidth;
    public float hRotation;
    public float vRotation;

    public LightLed1ELEData(int id, string name, string model, int count, Vector3 scale, Vector3 position, Vector3 eulerAngles, Color32 color, string mapPath, PanelName panel, float ledWidth, float hRotation, float vRotation) : base(id, name, model, count, scale, position, eulerAngles, color, mapPath, panel)
    {
        this.ledWidth = ledWidth;
        this.hRotation = hRotation;
        this.vRotation = vRotation;
    }
}
