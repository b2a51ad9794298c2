// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle): plain, nothing is drawn and no button is pressed.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }
    public sealed class GUILayoutOption { }
    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }
    public static class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        /// <summary>
        /// Returns the text unchanged since no typing reaches it, while Unity returns the user's
        /// edits.
        /// </summary>
        public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
    }
}
