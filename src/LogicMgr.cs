using System;
using System.Collections.Generic;

/// <summary>
/// 逻辑管理器: one instance of each logic class, made on first use.
/// </summary>
public class LogicMgr
{
    static LogicMgr instance;
    readonly Dictionary<Type, object> logics = new Dictionary<Type, object>();

    public static LogicMgr GetInstance
    {
        get { return instance ?? (instance = new LogicMgr()); }
    }

    public T GetLogic<T>() where T : new()
    {
        object logic;
        if (!logics.TryGetValue(typeof(T), out logic))
        {
            logic = new T();
            logics[typeof(T)] = logic;
        }
        return (T)logic;
    }
}
