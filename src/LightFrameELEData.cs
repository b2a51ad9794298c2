/*
 * Light frame record with no extra fields. It also has a parameterless constructor that leaves
 * every base field at its default value.
 */
using UnityEngine;

public class LightFrameELEData : ElementDataBase
{
    public LightFrameELEData() { }

    public LightFrameELEData(int id, string name, string model, int count, Vector3 scale, Vector3 position, Vector3 eulerAngles, Color32 color, string mapPath, PanelName panel):base(id, name, model, count, scale, position, eulerAngles, color, mapPath, panel)
    {
    }
}
