/*
 * Pools Unity components, adding per-type lists keyed by an int on top of the shared
 * first-in-first-out list from ObjectPool. Push with a type files the object under that type and
 * also in the shared list. Get with a type takes the oldest object of that type and removes it
 * from both lists. The plain Get removes the object it returns from every type list, so one object
 * is not handed out twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



namespace Frameworks.Data
{
    /// <summary>
    /// MonoBehaviour类型的对象池
    /// </summary>
    public class MonoPool<T> : ObjectPool<T> where T : MonoBehaviour, new()
    {
        public T clone;

        public List<T> cloneList;

        public Dictionary<int, List<T>> prefabTypeDict = new Dictionary<int, List<T>>();

        public MonoPool(T component, int maxCount = 50) : base(maxCount)
        {
            clone = component;
        }

        public MonoPool(List<T> cloneList) : base()
        {
            this.cloneList = cloneList;
        }

        public MonoPool(int maxCount = 50) : base(maxCount)
        {
        }

        protected override T CreateObject()
        {
            // Template order is clone, then the first entry of cloneList, then none. With no
            // template, a new GameObject named after T gets a fresh T component.
            T template = clone ?? (cloneList != null && cloneList.Count > 0 ? cloneList[0] : null);
            return template != null ? UnityEngine.Object.Instantiate(template) : new GameObject(typeof(T).Name).AddComponent<T>();
        }

        /// <summary>
        /// 获取元素，同时从分类列表中移除
        /// </summary>
        public override T Get()
        {
            // The shared list may return an object that is also filed under a type, so it is
            // removed from all type lists.
            T obj = base.Get();
            foreach (List<T> list in prefabTypeDict.Values)
            {
                list.Remove(obj);
            }
            return obj;
        }

        public override bool Push(T obj)
        {
            // Deactivated on return so pooled objects are hidden in the scene.
            obj.gameObject.SetActive(false);
            return base.Push(obj);
        }
        /// <summary>
        /// 回收元素，按不同的类回收
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="prefabType">Ps：先将物体类型写进本类的数据的一个字段，方便在这里判断 </param>
        /// <returns></returns>
        public bool Push(T obj,int prefabType)
        {
            // The object joins its type list before the capacity check in Push, so the return
            // value reports only whether the shared list accepted it.
            if (prefabTypeDict.ContainsKey(prefabType))
            {
                prefabTypeDict[prefabType].Add(obj);
            }
            else
            {
                prefabTypeDict.Add(prefabType, new List<T> { obj });
            }
            return Push(obj);
        }
        /// <summary>
        /// 获取不同类的资源
        /// </summary>
        /// <param name="prefabType"></param>
        /// <returns></returns>
        public T Get(int prefabType)
        {
            // Returns null when the type was never pushed or its list is empty, and the caller
            // then creates a new object.
            T obj = null;
            if (prefabTypeDict.ContainsKey(prefabType))
            {
                List<T> objList = prefabTypeDict[prefabType];
                if (objList.Count > 0)
                {
                    obj = objList[0];
                    objList.RemoveAt(0);
                    this.objList.Remove(obj);
                }
            }
            return obj;
        }
    }
}
