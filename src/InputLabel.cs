using System.Globalization;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 数值输入: a number the user types into its UIInput; OnValueChangeEvent is raised when one is entered.
/// </summary>
public class InputLabel : MonoBehaviour
{
    public float value;
    public UIInput valueLabel;
    public UnityEvent OnValueChangeEvent = new UnityEvent();

    void Awake()
    {
        if (valueLabel == null)
        {
            valueLabel = GetComponent<UIInput>();
        }
        EventDelegate.Add(valueLabel.onSubmit, Submit);
    }

    void Submit()
    {
        float number;
        if (float.TryParse(valueLabel.value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            value = number;
            OnValueChangeEvent.Invoke();
        }
        else
        {
            valueLabel.value = value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
