/*
 * Screen element record whose constructor takes panel before mapPath and swaps the two when it
 * calls the base.
 */
using UnityEngine;

public class ScreenELEData : ElementDataBase
{
    public ScreenELEData(int id, string name, string model, int count, Vector3 scale, Vector3 position, Vector3 eulerAngles, Color32 color, PanelName panel, string mapPath) : base(id,name,model,count,scale,position,eulerAngles,color,mapPath,panel)
    {}
}
