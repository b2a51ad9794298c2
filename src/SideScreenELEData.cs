/*
 * Side-screen record that takes panel before mapPath and swaps them for the base; cantremove
 * starts false.
 */
using UnityEngine;

public class SideScreenELEData : ElementDataBase
{
    public bool cantremove;
    public SideScreenELEData(int id, string name, string model, int count, Vector3 scale, Vector3 position, Vector3 eulerAngles, Color32 color, PanelName panel, string mapPath) : base(id, name, model, count, scale, position, eulerAngles, color, mapPath, panel)
    { }
}
