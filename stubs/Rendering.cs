// Stand-in for UnityEngine rendering: Renderer family, Material (a property record), Shader, Mesh, Sprite and Camera
// (perspective projection on the Screen size). Nothing is drawn; what was set can be read back.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine;

public class Shader : Object { }

public class Material : Object
{
    Dictionary<string, float> props = new();
    public Material(Shader shader) { }
    public Material(Material source) { name = source.name; props = new(source.props); }
    internal override void OnCloned() => props = new(props);
    public void SetFloat(string name, float value) => props[name] = value;
    public float GetFloat(string name) => props.GetValueOrDefault(name);
}

public class Mesh : Object
{
    public Vector3[] vertices = new Vector3[0];
    public int[] triangles = new int[0];
    public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
    public void RecalculateNormals() { }
}
public class MeshFilter : Component { public Mesh sharedMesh; public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; } }
public class Sprite : Object { }

public class Renderer : Component
{
    public bool enabled = true;
    public bool isVisible { get; set; } = true;
    public Material sharedMaterial;
    [NoCopy] bool instanced;
    // As Unity: the first use of material gives this renderer its own copy of the shared material.
    public Material material
    {
        get { if (!instanced) sharedMaterial = sharedMaterial ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material((Shader)null); instanced = true; return sharedMaterial; }
        set { sharedMaterial = value; instanced = true; }
    }
}
public class MeshRenderer : Renderer { }
public class SkinnedMeshRenderer : Renderer { }
public class SpriteRenderer : Renderer { public Color color = Color.white; }
public class TrailRenderer : Renderer { }

public class Camera : Behaviour
{
    public float fieldOfView = 60f;
    public static Camera main { get { var cams = Host.comps.OfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray(); return cams.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cams.FirstOrDefault(); } }
    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
        float h = l.z * MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), w = h * Screen.width / Screen.height;
        return new Vector3((l.x / w * 0.5f + 0.5f) * Screen.width, (l.y / h * 0.5f + 0.5f) * Screen.height, l.z);
    }
}
