/*
 * Light face record that adds ledWidth, hRotation, vRotation and rotation, passed in that order
 * after the base values. cantremove is not a constructor argument and starts false.
 */
using UnityEngine;

public class LightFace1ELEData : ElementDataBase
{
    public bool cantremove;
    public float ledWidth;
    public float hRotation;
    public float vRotation;
    public float rotation;

    public LightFace1ELEData(int id, string name, string model, int count, Vector3 scale, Vector3 position, Vector3 eulerAngles, Color32 color, string mapPath, PanelName panel, float ledWidth, float hRotation, float vRotation, float rotation) : base(id, name, model, count, scale, position, eulerAngles, color, mapPath, panel)
    {
        this.ledWidth = ledWidth;
        this.hRotation = hRotation;
        this.vRotation = vRotation;
        this.rotation = rotation;
    }
}
