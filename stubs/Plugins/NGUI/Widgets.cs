// Stand-in for NGUI's rectangles and widgets: UIRect, UIWidget, UILabel, UISprite and UIPanel.
// Nothing is drawn; each holds what is set (text, sprite name, colour, alpha, size).
using UnityEngine;

/// <summary>Base of widgets and panels: an alpha and the nearest UIRect above it.</summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    /// <summary>The nearest UIRect on an ancestor (not on this object), or null.</summary>
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect r = t.GetComponent<UIRect>();
                if (r != null) return r;
            }
            return null;
        }
    }
}

public class UIWidget : UIRect
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = Mathf.Clamp01(value); }
    }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
