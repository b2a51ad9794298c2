// Stand-in for Unity's Object.Instantiate and serialization defaults: clones a whole hierarchy with its components,
// copies serialized fields (public or [SerializeField]) and remaps references inside the clone to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Transform TransformOf(Object o)
        {
            if (o is GameObject go) return go.transform;
            if (o is Component c) return c.transform;
            return null;
        }

        internal static Object Clone(Object original, Transform parent, bool worldSpace)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(srcRoot, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            root.name = srcRoot.name + "(Clone)";
            Transform rt = root.transform, st = srcRoot.transform;
            if (parent != null)
            {
                rt.SetParent(parent, false);
                if (worldSpace) { rt.position = st.position; rt.rotation = st.rotation; }
            }
            else
            {
                rt.m_LocalPosition = st.position;
                rt.m_LocalRotation = st.rotation;
            }
            foreach (GameObject go in PlayerLoop.Walk(root)) go.m_IsAsset = false;
            if (rt.parent == null) PlayerLoop.AddRoot(root);
            if (root.activeInHierarchy) PlayerLoop.ActivationChanged(root, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            // Built as an asset first, so no callback runs before every reference is in place.
            var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            Transform t = go.transform, s = src.transform;
            map[s] = t;
            t.m_LocalPosition = s.m_LocalPosition;
            t.m_LocalRotation = s.m_LocalRotation;
            t.m_LocalScale = s.m_LocalScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in s.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = t;
                t.m_Children.Add(cc.transform);
            }
            return go;
        }

        static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
                    if (IsSerializable(f.FieldType)) list.Add(f);
                }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            // A jagged array or a list of lists passes this check and is deep-copied on cloning,
            // whereas Unity does not serialize nested containers and so does not copy them.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsSerializable && !t.IsAbstract && !t.IsInterface;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null string, array, list or serializable-class value stays null in the copy.
            // Unity's serializer never keeps these null and gives the clone an empty string, an
            // empty collection or a fresh instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CloneValue(item, map, depth));
                return copy;
            }
            if (depth > 7) return null;
            object clone = t.IsValueType ? v : Activator.CreateInstance(t, true);
            foreach (FieldInfo f in SerializedFields(t)) f.SetValue(clone, CloneValue(f.GetValue(v), map, depth + 1));
            return clone;
        }

        /// <summary>Unity never leaves a serialized string, array, list or serializable class field null.</summary>
        internal static void InitSerializedDefaults(object target)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (!typeof(Object).IsAssignableFrom(t) && !t.IsValueType && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(target, Activator.CreateInstance(t));
            }
        }
    }
}
