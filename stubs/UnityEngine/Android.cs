// Stand-in for Unity's Android Java bridge. AndroidJavaClass(name).CallStatic(method, args) calls the static
// C# method of the stand-in class with that full name (the Java plugin's stand-in);
// com.unity3d.player.UnityPlayer.UnitySendMessage delivers its reply on the next frame, as on a device.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly Type m_Class;
        public AndroidJavaObject(string className, params object[] args) { m_Class = FindClass(className); }

        static Type FindClass(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className, false);
                if (t != null) return t;
            }
            throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

        object Invoke(string methodName, object[] args)
        {
            MethodInfo m = m_Class.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            try { return m.Invoke(null, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        /// <summary>Delivers a message to a scene object by name on the next frame.</summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            UnityEngine.PlayerLoop.NextFrame(() =>
            {
                UnityEngine.GameObject go = UnityEngine.GameObject.Find(gameObjectName);
                if (go == null) UnityEngine.Debug.LogError("UnitySendMessage: no object " + gameObjectName);
                else go.SendMessage(methodName, message);
            });
        }
    }
}
