/*
 * Beam light record with the same extra values as LightBeam1ELEData plus isMiddle, which comes
 * last, after intension. cantremove starts false. Eight float parameters sit side by side, so a
 * swapped pair still compiles.
 */
using UnityEngine;

public class LightBeam2ELEData : ElementDataBase
{
    public bool cantremove;
    public bool isMiddle;
    public float beamLightWidth;
    public float hRotation;
    public float vRotation;
    public float rotation;
    public float angle;
    public float wholeAngle;
    public float angleZ;
    public float intension;

    public LightBeam2ELEData(int id, string name, string model, int count, Vector3 scale, Vector3 position, Vector3 eulerAngles, Color32 color, string mapPath, PanelName panel, float beamLightWidth, float hRotation, float vRotation, float rotation, float angle, float wholeAngle, float angleZ, float intension,bool isMiddle) : base(id, name, model, count, scale, position, eulerAngles, color, mapPath, panel)
    {
        this.beamLightWidth = beamLightWidth;
        this.hRotation = hRotation;
        this.vRotation = vRotation;
        this.rotation = rotation;
        this.angle = angle;
        this.wholeAngle = wholeAngle;
        this.angleZ = angleZ;
        this.intension = intension;
        this.isMiddle = isMiddle;
    }
}
