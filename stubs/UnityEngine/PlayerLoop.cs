// Stand-in for the Unity player's loop: the scene's root objects, the lifecycle messages (Awake, OnEnable,
// Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), Invoke, coroutines and end-of-frame Destroy,
// all on simulated time advancing by a fixed step per frame. The host drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>Simulated seconds per frame.</summary>
        public const float FrameStep = 0.05f;

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> s_NextFrame = new List<Action>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        internal static float s_Time;
        internal static int s_FrameCount;

        /// <summary>Set by Application.Quit; the host ends when it sees it.</summary>
        public static bool QuitRequested { get; internal set; }
        public static IList<GameObject> Roots { get { return s_Roots.AsReadOnly(); } }

        class InvokeEntry { public MonoBehaviour target; public string method; public float at; }

        // ---- scene membership ----
        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        public static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (GameObject root in s_Roots.ToArray())
                foreach (GameObject go in Walk(root)) yield return go;
        }
        internal static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.m_Children.ToArray())
                foreach (GameObject g in Walk(c.gameObject)) yield return g;
        }

        internal static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in AllSceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.name != parts[i]) break;
                }
                if (i < 0 && (!rooted || t.parent == null)) return go;
            }
            return null;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.FullName + ":" + name + ":" + paramCount;
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && (paramCount < 0 || m.GetParameters().Length == paramCount) && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method (no argument, or one argument when the method takes one).</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg, bool allowArg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            object[] args = null;
            if (allowArg)
            {
                MethodInfo m1 = FindMethod(mb.GetType(), name, 1);
                if (m1 != null && (arg == null || m1.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                {
                    m = m1;
                    args = new[] { arg };
                }
            }
            if (m == null) return false;
            object result = Call(mb, m, args);
            if (result is IEnumerator routine) StartCoroutine(mb, routine);
            return true;
        }

        static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }
        static void Send(Behaviour b, string name) { if (b is MonoBehaviour mb) CallMessage(mb, name, null, false); }

        // ---- lifecycle ----
        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!s_Behaviours.Contains(b)) s_Behaviours.Add(b);
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Send(b, "Awake");
            }
            if (b.m_Enabled && !b.m_OnEnableCalled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
            {
                b.m_OnEnableCalled = true;
                Send(b, "OnEnable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (active)
            {
                if (!go.activeInHierarchy) return;
                foreach (Component c in go.m_Components.ToArray()) if (!c.m_Destroyed) Wake(c);
                foreach (Transform child in go.transform.m_Children.ToArray())
                    if (child.gameObject.m_ActiveSelf) ActivationChanged(child.gameObject, true);
            }
            else
            {
                foreach (Transform child in go.transform.m_Children.ToArray())
                    if (child.gameObject.m_ActiveSelf) ActivationChanged(child.gameObject, false);
                foreach (Component c in go.m_Components.ToArray())
                    if (c is Behaviour b && b.m_OnEnableCalled)
                    {
                        b.m_OnEnableCalled = false;
                        if (b is MonoBehaviour mb) StopAllCoroutines(mb);
                        Send(b, "OnDisable");
                    }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_Enabled) Wake(b);
            else if (b.m_OnEnableCalled)
            {
                b.m_OnEnableCalled = false;
                Send(b, "OnDisable");
            }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj == null) return;
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, s_Time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) ActivationChanged(go, false);
                DestroyTree(go);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                s_Roots.Remove(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component.");
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.m_OnEnableCalled)
                    {
                        b.m_OnEnableCalled = false;
                        Send(b, "OnDisable");
                    }
                    if (b.m_Awoken) Send(b, "OnDestroy");
                    Forget(b);
                }
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b)
                {
                    if (b.m_Awoken) Send(b, "OnDestroy");
                    Forget(b);
                }
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
        }

        static void Forget(Behaviour b)
        {
            s_Behaviours.Remove(b);
            if (b is MonoBehaviour mb)
            {
                CancelInvoke(mb, null);
                StopAllCoroutines(mb);
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            s_Invokes.Add(new InvokeEntry { target = mb, method = method, at = s_Time + delay });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            s_Invokes.RemoveAll(e => e.target == (object)mb && (method == null || e.method == method));
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            var co = new Coroutine { m_Routine = routine, m_Owner = owner };
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines)
                if (co.m_Owner == (object)owner) co.m_Done = true;
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.m_Done = true;
                s_Coroutines.Remove(co);
                return;
            }
            object cur = co.m_Routine.Current;
            co.m_Waiting = cur;
            co.m_ResumeAt = s_FrameCount;
            if (cur is WaitForSeconds w) co.m_ResumeAt = s_Time + w.m_Seconds;
            else if (cur is IEnumerator inner) co.m_Waiting = StartCoroutine(co.m_Owner, inner);
        }

        static bool Ready(Coroutine co)
        {
            object w = co.m_Waiting;
            if (w is WaitForSeconds) return s_Time >= co.m_ResumeAt - 1e-4f;
            if (w is Coroutine inner) return inner == null || inner.m_Done;
            return s_FrameCount > co.m_ResumeAt;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (!co.m_Done && Ready(co)) Advance(co);
        }

        // ---- frames ----
        /// <summary>Runs an action at the start of the next frame (used for replies from device plugins).</summary>
        public static void NextFrame(Action action) { s_NextFrame.Add(action); }

        static IEnumerable<Behaviour> Live()
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.m_OnEnableCalled && b.m_GameObject.activeInHierarchy) yield return b;
        }

        /// <summary>Runs one frame of the player.</summary>
        public static void Step()
        {
            s_FrameCount++;
            // Time advances by the fixed FrameStep each frame, so Time.deltaTime is always 0.05,
            // whereas Unity's deltaTime follows the real time each frame took.
            s_Time += FrameStep;
            Time.deltaTime = FrameStep;
            Action[] pending = s_NextFrame.ToArray();
            s_NextFrame.Clear();
            foreach (Action a in pending)
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
            foreach (Behaviour b in Live())
                if (!b.m_Started)
                {
                    b.m_Started = true;
                    Send(b, "Start");
                }
            // FixedUpdate runs exactly once per frame, on the same step as Update, whereas Unity
            // runs it zero or more times per frame, paced by Time.fixedDeltaTime.
            foreach (Behaviour b in Live()) if (b.m_Started) Send(b, "FixedUpdate");
            foreach (Behaviour b in Live()) if (b.m_Started) Send(b, "Update");
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.at > s_Time + 1e-4f || !s_Invokes.Contains(e)) continue;
                s_Invokes.Remove(e);
                if (e.target == null) continue;
                MethodInfo m = FindMethod(e.target.GetType(), e.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                else Call(e.target, m, null);
            }
            RunCoroutines();
            foreach (Behaviour b in Live()) if (b.m_Started) Send(b, "LateUpdate");
            foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
                if (d.Value <= s_Time + 1e-4f)
                {
                    s_Destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            Input.EndFrame();
        }

        /// <summary>Runs frames for the given simulated seconds (at least one frame), stopping early on quit.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameStep - 1e-3));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }
    }
}
