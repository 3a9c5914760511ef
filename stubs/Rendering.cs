// Stand-in for UnityEngine rendering: Renderer family, Material/Shader (property records), Mesh, Sprite, Texture, Camera
// (perspective/orthographic projection on the Screen size). Nothing is drawn; what was set can be read back.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly List<string> ids = new List<string>();
        public static int PropertyToID(string name) { int i = ids.IndexOf(name); if (i < 0) { ids.Add(name); i = ids.Count - 1; } return i; }
        internal static string NameOf(int id) => ids[id];
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = 2000;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); renderQueue = source.renderQueue; }
        internal override void OnCloned() => props = new Dictionary<string, object>(props);
        T Get<T>(string n, T d) => props.TryGetValue(n, out var v) && v is T t ? t : d;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public bool HasProperty(string name) => props.ContainsKey(name);
        public bool HasProperty(int nameID) => HasProperty(Shader.NameOf(nameID));
        public void SetFloat(string name, float value) => props[name] = value;
        public void SetFloat(int nameID, float value) => props[Shader.NameOf(nameID)] = value;
        public float GetFloat(string name) => Get(name, 0f);
        public float GetFloat(int nameID) => GetFloat(Shader.NameOf(nameID));
        public void SetInt(string name, int value) => props[name] = (float)value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetColor(string name, Color value) => props[name] = value;
        public void SetColor(int nameID, Color value) => props[Shader.NameOf(nameID)] = value;
        public Color GetColor(string name) => Get(name, Color.white);
        public Color GetColor(int nameID) => GetColor(Shader.NameOf(nameID));
        public void SetVector(string name, Vector4 value) => props[name] = value;
        public Vector4 GetVector(string name) => Get(name, default(Vector4));
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public void EnableKeyword(string keyword) => props["keyword:" + keyword] = true;
        public void DisableKeyword(string keyword) => props.Remove("keyword:" + keyword);
        public bool IsKeywordEnabled(string keyword) => props.ContainsKey("keyword:" + keyword);
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);
        public static implicit operator Vector3(Vector4 v) => new Vector3(v.x, v.y, v.z);
    }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }

    public class Sprite : Object
    {
        public Texture2D texture; public Rect rect; public Vector2 pivot; public float pixelsPerUnit = 100;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Bounds bounds;
        public int vertexCount => vertices.Length;
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = default; return; }
            var b = new Bounds(vertices[0], Vector3.zero); foreach (var v in vertices) b.Encapsulate(v); bounds = b;
        }
        public void RecalculateNormals() { }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; normals = new Vector3[0]; bounds = default; }
    }

    public class MeshFilter : Component { public Mesh sharedMesh; public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; } }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>Settable by the host: whether a camera sees this renderer (default true).</summary>
        public bool isVisible { get; set; } = true;
        Material[] m_Materials = new Material[1];
        [NoCopy] bool instanced;
        public int sortingOrder; public string sortingLayerName = "Default";
        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set => m_Materials = (Material[])value.Clone(); }
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials { get { Instance(); return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); instanced = true; } }
        void Instance()
        {
            if (instanced) return;
            instanced = true;
            if (m_Materials.Length == 0) m_Materials = new Material[1];
            for (int i = 0; i < m_Materials.Length; i++)
                m_Materials[i] = m_Materials[i] != null ? new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" } : new Material((Shader)null);
        }
        public Bounds bounds { get { var f = GetComponent<MeshFilter>(); var mb = f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one); return Collider.Box(transform, mb.center, mb.size); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform rootBone; public Transform[] bones = new Transform[0]; }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; public bool flipX, flipY; public Vector2 size = Vector2.one; }
    public class TrailRenderer : Renderer
    {
        public bool emitting = true; public float time = 5, startWidth = 1, endWidth = 1; public Color startColor = Color.white, endColor = Color.white;
        public int clearCount { get; private set; }
        public void Clear() => clearCount++;
    }
    public class LineRenderer : Renderer
    {
        Vector3[] pts = new Vector3[2];
        public bool useWorldSpace = true, loop; public float startWidth = 1, endWidth = 1; public Color startColor = Color.white, endColor = Color.white;
        public int positionCount { get => pts.Length; set => Array.Resize(ref pts, value); }
        public void SetPosition(int index, Vector3 position) => pts[index] = position;
        public Vector3 GetPosition(int index) => pts[index];
        public void SetPositions(Vector3[] positions) => pts = (Vector3[])positions.Clone();
        public int GetPositions(Vector3[] positions) { Array.Copy(pts, positions, Math.Min(pts.Length, positions.Length)); return pts.Length; }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
        public bool orthographic;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
        public static Camera main
        {
            get
            {
                var cams = allCameras;
                return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault();
            }
        }
        public static Camera[] allCameras => Host.comps.OfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray();
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        float HalfH(float z) => orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position); float h = HalfH(l.z);
            return new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfH(v.z);
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * h * aspect, (v.y - 0.5f) * 2 * h, v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Ray ViewportPointToRay(Vector3 v)
        {
            var near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(near, orthographic ? transform.forward : near - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
    }
}
