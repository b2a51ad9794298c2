/*
 * Floor element record that adds floorIn, taken as the last constructor argument after the ten
 * base values.
 */
using UnityEngine;

public class FloorELEData : ElementDataBase
{
    public float floorIn;

    public FloorELEData(int id, string name, string model, int count, Vector3 scale, Vector3 position, Vector3 eulerAngles, Color32 color, string mapPath, PanelName panel,float floorIn) : base(id, name, model, count, scale, position, eulerAngles, color, mapPath, panel)
    {
        this.floorIn = floorIn;
    }
}
