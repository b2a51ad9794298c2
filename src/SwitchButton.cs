using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 开关按钮: each click flips its state and raises OnValueChangeEvent.
/// </summary>
public class SwitchButton : MonoBehaviour
{
    public bool value = true;
    public UnityEvent OnValueChangeEvent = new UnityEvent();

    void OnClick()
    {
        value = !value;
        OnValueChangeEvent.Invoke();
    }
}
