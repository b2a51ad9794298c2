/*
 * Text element record that adds font size, font name and message, passed in that order after the
 * base values. The cantremove flag is not a constructor argument and starts false.
 */
using UnityEngine;

public class FontELEData : ElementDataBase
{
    public bool cantremove;
    public int fontSize;
    public string fontName;
    public string message;
    public FontELEData(int id, string name, string model, int count, Vector3 scale, Vector3 position, Vector3 eulerAngles, Color32 color, string mapPath, PanelName panel, int fontSize, string fontName,string message) : base(id, name, model, count, scale, position, eulerAngles, color, mapPath, panel)
    {
        this.fontSize = fontSize;
        this.fontName = fontName;
        this.message = message;
    }
}
