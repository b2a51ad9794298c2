// Stand-in for Unity's rendering, camera, light and physics types: plain components that hold what is set.
// Nothing is drawn; Physics.Raycast hits nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Unlike Unity, whose Shader.Find returns null when no shader has that name, this stub
        /// never checks the name and always returns a new Shader carrying it.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object
    {
        [SerializeField] protected int m_Width, m_Height;
        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        [SerializeField] byte[] m_Image;
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
        /// <summary>
        /// The format and mipChain arguments are ignored here, while Unity creates the texture in
        /// the given format and with or without mipmaps as asked.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        /// <summary>Decodes a PNG or JPEG; the texture takes its size.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            try
            {
                using (var bmp = new System.Drawing.Bitmap(new MemoryStream(data)))
                {
                    m_Width = bmp.Width;
                    m_Height = bmp.Height;
                }
                m_Image = data;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public byte[] EncodeToJPG()
        {
            using (var bmp = m_Image != null ? new System.Drawing.Bitmap(new MemoryStream(m_Image)) : new System.Drawing.Bitmap(Math.Max(1, m_Width), Math.Max(1, m_Height)))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }
    }

    public class Material : Object
    {
        [SerializeField] Shader m_Shader;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Texture m_MainTexture;
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

        public Material(Shader shader) { m_Shader = shader; }
        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            m_Color = source.m_Color;
            m_MainTexture = source.m_MainTexture;
            foreach (KeyValuePair<string, Color> kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
            name = source.name;
        }
        Material() { }

        public Color color { get { return m_Color; } set { m_Color = value; } }
        public Texture mainTexture { get { return m_MainTexture; } set { m_MainTexture = value; } }
        public void SetColor(string propertyName, Color value)
        {
            if (propertyName == "_Color") m_Color = value;
            else m_Colors[propertyName] = value;
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        bool m_Instanced;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        /// <summary>
        /// Unity gives the world-space box around the renderer's mesh, but this stub ignores any
        /// mesh: the box is centred on the transform's position and its size is the transform's
        /// lossyScale.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); } }

        /// <summary>As in Unity, the first access gives this renderer its own copies of its materials.</summary>
        public Material material { get { Instance(); return sharedMaterial; } set { sharedMaterial = value; m_Instanced = true; } }
        public Material[] materials { get { Instance(); return sharedMaterials; } set { sharedMaterials = value; m_Instanced = true; } }
        void Instance()
        {
            if (m_Instanced) return;
            m_Instanced = true;
            for (int i = 0; i < m_Materials.Length; i++)
                if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[0];
        public int positionCount { get { return m_Positions.Length; } set { Array.Resize(ref m_Positions, value); } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in PlayerLoop.AllSceneObjects())
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        float Scale { get { return orthographic ? Screen.height / (2f * orthographicSize) : Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float k = orthographic || local.z == 0 ? Scale : Scale / local.z;
            return new Vector3(Screen.width / 2f + local.x * k, Screen.height / 2f + local.y * k, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float k = orthographic ? Scale : Scale / (position.z == 0 ? 1 : position.z);
            var local = new Vector3((position.x - Screen.width / 2f) / k, (position.y - Screen.height / 2f) / k, position.z);
            return transform.position + transform.rotation * local;
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Neither overload ever hits anything here: each returns false with an empty hit, whatever
        /// colliders the scene holds, while Unity casts the ray against enabled colliders; the
        /// second overload also ignores its distance and layer mask.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;
    }

    public static class GeometryUtility
    {
        /// <summary>
        /// Unity returns the six planes of the camera's view frustum, but this stub returns none.
        /// TestPlanesAABB then has nothing to test against and returns true for any bounds.
        /// </summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera) { return new Plane[0]; }
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 e = bounds.extents;
                float r = e.x * Mathf.Abs(p.normal.x) + e.y * Mathf.Abs(p.normal.y) + e.z * Mathf.Abs(p.normal.z);
                if (Vector3.Dot(p.normal, bounds.center) + p.distance + r < 0) return false;
            }
            return true;
        }
    }
}
