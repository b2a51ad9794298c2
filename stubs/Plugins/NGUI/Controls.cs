// Stand-in for NGUI's controls and input: UIInput, UIButton, UIToggle, UISlider, UIPopupList,
// UIScrollView, UIGrid, UIEventListener, UICamera, UIFollowTarget and NGUITools.
// A click is NGUI's UICamera sending the "OnClick" message to the clicked object (UICamera.Notify).
using System.Collections.Generic;
using UnityEngine;

/// <summary>A text input: value, the label showing it, and onChange / onSubmit callbacks.</summary>
public class UIInput : MonoBehaviour
{
    /// <summary>The input being changed or submitted while its callbacks run.</summary>
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    [SerializeField] string mValue = "";

    void Awake()
    {
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null && !string.IsNullOrEmpty(mValue)) label.text = mValue;
    }

    /// <summary>Setting a different value shows it in the label and runs onChange.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = value;
            Run(onChange);
        }
    }

    /// <summary>NGUI's older name for value.</summary>
    public string text { get { return value; } set { this.value = value; } }

    /// <summary>What pressing Enter does: runs onSubmit.</summary>
    public void Submit() { Run(onSubmit); }

    void Run(List<EventDelegate> list)
    {
        UIInput previous = current;
        current = this;
        try { EventDelegate.Execute(list); }
        finally { current = previous; }
    }
}

/// <summary>A button: a click runs onClick; defaultColor is the colour of its widget at rest.</summary>
public class UIButton : MonoBehaviour
{
    /// <summary>The button whose onClick is running.</summary>
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] Color mDefaultColor = Color.white;

    public Color defaultColor
    {
        get { return mDefaultColor; }
        set
        {
            mDefaultColor = value;
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.color = value;
        }
    }

    /// <summary>Enabled and with its collider (if any) enabled; setting it switches the collider.</summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        set
        {
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            else enabled = value;
        }
    }

    void OnClick()
    {
        if (!isEnabled) return;
        UIButton previous = current;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = previous; }
    }
}

/// <summary>A check box: a click flips value; a change of value runs onChange.</summary>
public class UIToggle : MonoBehaviour
{
    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue, mSet;

    public bool value
    {
        get { return mSet ? mValue : startsActive; }
        set
        {
            bool old = this.value;
            mValue = value;
            mSet = true;
            if (old == value) return;
            UIToggle previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }
}

/// <summary>A slider or progress bar: value from 0 to 1; a change runs onChange.</summary>
public class UISlider : MonoBehaviour
{
    public static UISlider current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            UISlider previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }
}

/// <summary>A drop-down list: items to choose from and the chosen value; a change runs onChange.</summary>
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mSelectedItem = "";

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (value == mSelectedItem) return;
            mSelectedItem = value;
            UIPopupList previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }
}

/// <summary>A scrolled area: its content moves with this object's localPosition.</summary>
public class UIScrollView : MonoBehaviour
{
    /// <summary>Distance moved per unit of Scroll(delta).</summary>
    public float scrollWheelFactor = 0.25f;
    Vector3 mStartPosition;
    bool mHasStart;

    void Awake() { RememberStart(); }

    void RememberStart()
    {
        if (mHasStart) return;
        mHasStart = true;
        mStartPosition = transform.localPosition;
    }

    /// <summary>Moves the content back to where it started.</summary>
    public void ResetPosition()
    {
        RememberStart();
        transform.localPosition = mStartPosition;
    }

    public void MoveRelative(Vector3 relative)
    {
        RememberStart();
        transform.localPosition = transform.localPosition + relative;
    }

    /// <summary>A scroll-wheel step: moves the content vertically by delta * scrollWheelFactor.</summary>
    public void Scroll(float delta)
    {
        MoveRelative(new Vector3(0f, delta * scrollWheelFactor, 0f));
    }
}

/// <summary>Lays its children out in rows and columns of cellWidth by cellHeight.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>Cells per row (Horizontal) or per column (Vertical); 0 means one line.</summary>
    public int maxPerLine;
    /// <summary>Leave inactive children out of the layout and of GetChild.</summary>
    public bool hideInactive;

    /// <summary>The children in layout order (transform order), without the inactive ones when hideInactive.</summary>
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        foreach (Transform child in transform)
            if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
        return list;
    }

    /// <summary>The i-th child as laid out, or null.</summary>
    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int across = maxPerLine > 0 ? i / maxPerLine : 0;
            Vector3 p = list[i].localPosition;
            if (arrangement == Arrangement.Horizontal) { p.x = along * cellWidth; p.y = -across * cellHeight; }
            else { p.x = across * cellWidth; p.y = -along * cellHeight; }
            list[i].localPosition = p;
        }
    }
}

/// <summary>Added to any object to hear its clicks as a C# delegate.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

/// <summary>NGUI's event camera: turns input into messages to UI objects.</summary>
public class UICamera : MonoBehaviour
{
    /// <summary>Whether the pointer is over a UI object; false unless the host says otherwise.</summary>
    public static bool isOverUI { get; set; }

    /// <summary>Sends a message to an active object, as NGUI does for a click ("OnClick").</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Keeps a UI object (a HUD label) at its target's position; destroys it once the target is gone, as NGUI does.</summary>
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        if (target != null) transform.position = target.position;
        else Destroy(gameObject);
    }
}

public static class NGUITools
{
    /// <summary>A random whole number from min to max, both included.</summary>
    public static int RandomRange(int min, int max)
    {
        if (min >= max) return min;
        return Random.Range(min, max + 1);
    }
}
