// Stand-in for Unity's UnityEngine.Events: UnityEvent with runtime listeners (not copied when cloned).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] List<UnityAction> m_Calls = new List<UnityAction>();
        List<UnityAction> Calls { get { return m_Calls ?? (m_Calls = new List<UnityAction>()); } }
        public void AddListener(UnityAction call) { Calls.Add(call); }
        public void RemoveAllListeners() { Calls.Clear(); }
        /// <summary>
        /// Runs only listeners added in code, while Unity's Invoke also runs persistent calls set
        /// in the Inspector.
        /// </summary>
        public void Invoke() { foreach (UnityAction call in Calls.ToArray()) call(); }
    }

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        List<UnityAction<T0>> Calls { get { return m_Calls ?? (m_Calls = new List<UnityAction<T0>>()); } }
        public void AddListener(UnityAction<T0> call) { Calls.Add(call); }
        public void RemoveAllListeners() { Calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Calls.ToArray()) call(arg0); }
    }
}
