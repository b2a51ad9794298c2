using System.Globalization;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 颜色选择: the user picks a colour by typing it as #RRGGBB into its UIInput; that sets value and
/// isWorking and raises OnValueChangeEvent.
/// </summary>
public class ColorPicker : MonoBehaviour
{
    public Color value = Color.white;
    public bool isWorking;
    public UnityEvent OnValueChangeEvent = new UnityEvent();
    UIInput input;

    void Awake()
    {
        input = GetComponent<UIInput>();
        EventDelegate.Add(input.onSubmit, Submit);
    }

    public void SetColor(Color color)
    {
        value = color;
        Color32 c = color;
        input.value = "#" + c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
    }

    void Submit()
    {
        string hex = input.value.TrimStart('#');
        int rgb;
        if (hex.Length != 6 || !int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgb))
        {
            SetColor(value);
            return;
        }
        SetColor(new Color32((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb, 255));
        isWorking = true;
        OnValueChangeEvent.Invoke();
    }
}
