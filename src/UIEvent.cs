using System;

/// <summary>
/// 界面事件
/// </summary>
public static class UIEvent
{
    /// <summary>
    /// 选中元素
    /// </summary>
    public static Action<ElementBase> OnSelectedEvent;
}
