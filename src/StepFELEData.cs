/*
 * StepF element record with no fields of its own; its constructor passes all ten values to the
 * base.
 */
using UnityEngine;

public class StepFELEData : ElementDataBase
{
    public StepFELEData(int id, string name, string model, int count, Vector3 scale, Vector3 position, Vector3 eulerAngles, Color32 color, string mapPath, PanelName panel) : base(id, name, model, count, scale, position, eulerAngles, color, mapPath, panel)
    {
    }
}
