/*
 * Sound element record that adds a cantremove flag; the constructor leaves it false.
 */
using UnityEngine;

public class SoundELEData : ElementDataBase
{
    public bool cantremove;
    public SoundELEData(int id, string name, string model, int count, Vector3 scale, Vector3 position, Vector3 eulerAngles, Color32 color, string mapPath, PanelName panel) : base(id, name, model, count, scale, position, eulerAngles, color, mapPath, panel)
    {
    }
}
