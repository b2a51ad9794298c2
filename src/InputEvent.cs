using System;
using UnityEngine;

/// <summary>
/// 输入事件: raises OnCancelSelect when the user presses Escape.
/// </summary>
public class InputEvent : MonoBehaviour
{
    /// <summary>
    /// 取消选中
    /// </summary>
    public static Action OnCancelSelect;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && OnCancelSelect != null)
        {
            OnCancelSelect();
        }
    }
}
