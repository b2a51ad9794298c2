// Stand-in for Unity's Resources, TextAsset, WWW and AssetBundle. A prefab is read from a view file
// Data/Resources/<path>.prefab, one object per line:
//   <path below the root, "." for the root> | <Component> <Component> ... | <field>=<value>; <field>=<value>
// A value is a literal or the path of another object in the same file (comma-separated for arrays);
// "active=false" makes the object start inactive; "Type.field=value" names the component; # starts a comment.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// These are fixed at done and full progress, because every operation in this stub finishes
        /// before it is returned; in Unity they change while the work runs.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
    }
    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Unity finds an asset in any Resources folder built into the player. This stub only reads
        /// files under Data/Resources: a .prefab view file first, then .txt, .xml, .json or .bytes
        /// read as a TextAsset. For any other kind of asset, such as a texture, it returns null.
        /// Each path is cached, so later loads return the same object.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            Object asset;
            if (!s_Cache.TryGetValue(path, out asset))
            {
                string prefab = Path.Combine(Root, path + ".prefab");
                if (File.Exists(prefab)) asset = ViewFile.Read(prefab);
                else
                {
                    string file = new[] { ".txt", ".xml", ".json", ".bytes" }.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
                    if (file != null) asset = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
                if (asset == null) return null;
                s_Cache[path] = asset;
            }
            if (type.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }
        /// <summary>
        /// Unity loads in the background, but this stub loads at once through Load, so the request
        /// is already complete when it is returned.
        /// </summary>
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { m_Asset = Load(path) }; }
        /// <summary>
        /// Unity frees assets that nothing uses any more, but this stub frees nothing and every
        /// loaded asset stays in the cache.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    internal static class ViewFile
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out Type found)) return found;
            foreach (string script in new[] { "Assembly-CSharp", "Plugins" })
                try { Assembly.Load(script); } catch (Exception) { }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                    if (typeof(Component).IsAssignableFrom(t) && (t.Name == name || t.FullName == name))
                    {
                        if (found == null || t.FullName == name || t.Namespace == null) found = t;
                    }
            }
            if (found == null) throw new Exception("View file: unknown component " + name);
            s_Types[name] = found;
            return found;
        }

        /// <summary>Loads a scene file (same format; its top-level objects become the scene's roots). A field
        /// naming no object of the file is looked up in Resources (a prefab or one of its components).</summary>
        internal static void LoadScene(string file)
        {
            GameObject holder = Read(file, true);
            var roots = holder.transform.m_Children.ToArray();
            holder.transform.m_Children.Clear();
            holder.m_Destroyed = true;
            foreach (Transform t in roots)
            {
                t.m_Parent = null;
                foreach (GameObject go in PlayerLoop.Walk(t.gameObject)) go.m_IsAsset = false;
                PlayerLoop.AddRoot(t.gameObject);
            }
            foreach (Transform t in roots)
                if (t.gameObject.activeInHierarchy) PlayerLoop.ActivationChanged(t.gameObject, true);
        }

        internal static GameObject Read(string file, bool scene = false)
        {
            var objects = new Dictionary<string, GameObject>();
            var root = new GameObject(Path.GetFileNameWithoutExtension(file), true);
            objects["."] = root;
            var assignments = new List<KeyValuePair<GameObject, string>>();
            var inactive = new List<GameObject>();
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] parts = line.Split(new[] { '|' }, 3);
                GameObject go = Get(objects, root, parts[0].Trim());
                if (parts.Length > 1)
                    foreach (string type in parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        go.AddComponent(FindType(type));
                if (parts.Length > 2)
                    foreach (string a in parts[2].Split(';'))
                    {
                        string s = a.Trim();
                        if (s.Length == 0) continue;
                        if (s.Replace(" ", "") == "active=false") inactive.Add(go);
                        else assignments.Add(new KeyValuePair<GameObject, string>(go, s));
                    }
            }
            foreach (GameObject go in objects.Values)
                foreach (Renderer r in go.GetComponents<Renderer>())
                    if (r.sharedMaterial == null) r.sharedMaterial = new Material((Shader)null) { name = go.name };
            foreach (KeyValuePair<GameObject, string> a in assignments)
            {
                try { Assign(a.Key, a.Value, objects, scene); }
                catch (Exception e) { throw new Exception(file + ": " + a.Value + ": " + e.Message, e); }
            }
            foreach (GameObject go in inactive) go.m_ActiveSelf = false;
            return root;
        }

        static GameObject Get(Dictionary<string, GameObject> objects, GameObject root, string path)
        {
            if (objects.TryGetValue(path, out GameObject go)) return go;
            int slash = path.LastIndexOf('/');
            GameObject parent = slash < 0 ? root : Get(objects, root, path.Substring(0, slash));
            go = new GameObject(slash < 0 ? path : path.Substring(slash + 1), true);
            go.transform.m_Parent = parent.transform;
            parent.transform.m_Children.Add(go.transform);
            objects[path] = go;
            return go;
        }

        static void Assign(GameObject go, string assignment, Dictionary<string, GameObject> objects, bool scene)
        {
            int eq = assignment.IndexOf('=');
            string key = assignment.Substring(0, eq).Trim(), value = assignment.Substring(eq + 1).Trim();
            string typeName = null;
            int dot = key.LastIndexOf('.');
            if (dot > 0) { typeName = key.Substring(0, dot); key = key.Substring(dot + 1); }
            var targets = new List<object>();
            foreach (Component c in go.m_Components)
                if (typeName == null || c.GetType().Name == typeName) targets.Add(c);
            if (typeName == null) targets.Add(go);
            foreach (object target in targets)
                for (Type t = target.GetType(); t != null; t = t.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    FieldInfo f = t.GetField(key, flags);
                    if (f != null) { f.SetValue(target, Convert(value, f.FieldType, objects, scene)); return; }
                    PropertyInfo p = t.GetProperty(key, flags);
                    if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, objects, scene), null); return; }
                }
            throw new Exception("no field " + key + " on " + go.name);
        }

        static float F(string s) { return float.Parse(s.Trim(), CultureInfo.InvariantCulture); }

        static object Convert(string value, Type type, Dictionary<string, GameObject> objects, bool scene)
        {
            if (type == typeof(string)) return value;
            if (type == typeof(bool)) return bool.Parse(value);
            if (type.IsEnum) return Enum.Parse(type, value, true);
            if (type.IsPrimitive) return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            string[] n = value.Split(',');
            if (type == typeof(Vector2)) return new Vector2(F(n[0]), F(n[1]));
            if (type == typeof(Vector3)) return new Vector3(F(n[0]), F(n[1]), F(n[2]));
            if (type == typeof(Vector4)) return new Vector4(F(n[0]), F(n[1]), F(n[2]), F(n[3]));
            if (type == typeof(Quaternion)) return Quaternion.Euler(F(n[0]), F(n[1]), F(n[2]));
            if (type == typeof(Color)) return new Color(F(n[0]), F(n[1]), F(n[2]), n.Length > 3 ? F(n[3]) : 1f);
            if (type == typeof(Color32)) return new Color32(byte.Parse(n[0]), byte.Parse(n[1]), byte.Parse(n[2]), n.Length > 3 ? byte.Parse(n[3]) : (byte)255);
            if (type.IsArray)
            {
                Array a = Array.CreateInstance(type.GetElementType(), n.Length);
                for (int i = 0; i < n.Length; i++) a.SetValue(Convert(n[i].Trim(), type.GetElementType(), objects, scene), i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (string item in n) list.Add(Convert(item.Trim(), type.GetGenericArguments()[0], objects, scene));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (!objects.TryGetValue(value, out GameObject go))
                {
                    Object asset = scene ? Resources.Load(value, type) : null;
                    if (asset == null) throw new Exception("no object " + value);
                    return asset;
                }
                if (type == typeof(GameObject) || type == typeof(Object)) return go;
                Component c = go.GetComponent(type);
                if (c == null) throw new Exception(value + " has no " + type.Name);
                return c;
            }
            throw new Exception("can't read a " + type.Name);
        }
    }

    public class AssetBundle : Object
    {
        /// <summary>
        /// This body is empty, so nothing is unloaded; in Unity this frees the bundle and, when the
        /// argument is true, the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    /// <summary>Reads local files and http(s) addresses, synchronously (isDone is true on return).</summary>
    public class WWW : IDisposable
    {
        readonly byte[] m_Bytes = new byte[0];
        public string url { get; private set; }
        public string error { get; private set; }
        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                    using (var client = new WebClient()) m_Bytes = client.DownloadData(url);
                else
                {
                    string path = url.StartsWith("file://") ? url.Substring(7) : url;
                    m_Bytes = File.ReadAllBytes(path);
                }
            }
            catch (Exception e) { error = e.Message; }
        }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(m_Bytes);
                return t;
            }
        }
        /// <summary>
        /// Unity returns the asset bundle loaded from the downloaded data, but this stub always
        /// returns null.
        /// </summary>
        public AssetBundle assetBundle { get { return null; } }
        public void Dispose() { }
    }
}
