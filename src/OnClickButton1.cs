using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 按钮: OnClickEvent is raised when it is clicked.
/// </summary>
public class OnClickButton1 : MonoBehaviour
{
    public UnityEvent OnClickEvent = new UnityEvent();

    void OnClick()
    {
        OnClickEvent.Invoke();
    }
}
