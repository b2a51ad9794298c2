/*
 * Maps a fixed set of Unity colors to display names and back. A static dictionary built once
 * serves both lookups, and the Vector4 overload builds a color from its four components.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorTool
{
    static Dictionary<Color, string> colorNameDict;

    static ColorTool()
    {
        // Keys match only by exact Color equality, so a color whose channels differ slightly from
        // these constants has no name.
        colorNameDict = new Dictionary<Color, string>() { 
        {Color.white,"白色"},
        {Color.red,"红色"},
        {Color.gray,"灰色"}
        };
    }

    public static string GetColorName(Color color)
    {
        // An unknown color yields an empty string rather than null.
        string result = string.Empty;
        if (colorNameDict.ContainsKey(color))
        {
            result = colorNameDict[color];
        }
        return result;
    }

    public static Color GetColor(Vector4 value)
    {
        return new Color(value.x, value.y, value.z, value.w);
    }

    public static Color GetColor(string colorName)
    {
        Color result = Color.white;
        // The reverse lookup scans every entry. If no name matches, the result stays white.
        foreach (var item in colorNameDict)
        {
            if (item.Value == colorName)
            {
                result = item.Key;
            }
        }
        return result;
    }
}
