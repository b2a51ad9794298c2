/*
 * Generic first-in-first-out pool. Get hands back the oldest stored object, or creates one through
 * the overridable CreateObject, and Push stores an object only while fewer than MaxCount are held.
 */
using System;
using System.Collections.Generic;

namespace Frameworks.Data
{
    /// <summary>
    /// 对象池
    /// </summary>
    public abstract class ObjectPool<T> where T : new()
    {
        protected int m_MaxCount;

        protected List<T> objList = new List<T>();

        public ObjectPool(int maxCount = 50)
        {
            MaxCount = maxCount;
        }

        public int MaxCount
        {
            get
            {
                return m_MaxCount;
            }

            set
            {
                m_MaxCount = value;
            }
        }

        public virtual T Get()
        {
            T t;
            // An empty pool creates a new object instead of failing.
            if (objList.Count == 0)
            {
                t = CreateObject();
            }
            else
            {
                // Index 0 is the oldest pushed object, since Push appends.
                t = objList[0];
                objList.RemoveAt(0);
            }

            return t;
        }

        protected virtual T CreateObject()
        {
            return new T();
        }

        public virtual bool Push(T obj)
        {
            // At capacity the object is not kept and false is returned. With MaxCount 50, the 51st
            // push is refused.
            if (objList.Count < MaxCount)
            {
                objList.Add(obj);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 释放内存
        /// </summary>
        public void Dispose()
        {
            // Only drops the pool's references to its stored objects; it does not destroy them.
            objList.Clear();
        }
    }
}
