/*
 * Loads assets from Resources through one lazily created instance, returning a kept asset when one
 * of the asked type exists and keeping new loads only when asked.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源管理器: loads from Resources, optionally keeping what it loaded.
/// </summary>
public class ResourceMgr
{
    static ResourceMgr instance;
    readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

    public static ResourceMgr GetInstance
    {
        get { return instance ?? (instance = new ResourceMgr()); }
    }

    public T Load<T>(string path, bool cache = false) where T : Object
    {
        Object asset;
        // A kept asset of another type falls through to a fresh load.
        if (this.cache.TryGetValue(path, out asset) && asset is T)
        {
            return (T)asset;
        }
        T loaded = Resources.Load<T>(path);
        if (cache && loaded != null)
        {
            this.cache[path] = loaded;
        }
        return loaded;
    }
}
