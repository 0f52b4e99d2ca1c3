// Stand-in for Unity's rendering components and assets (Renderer, MeshRenderer, LineRenderer,
// Material, Shader, Mesh, MeshFilter, TextMesh). Unity itself is not here: nothing is drawn; these
// keep the data the game's scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_Material;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }

        /// <summary>The renderer's own copy of its material, made on first access, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (m_Material == null || m_Material.m_Owner != this)
                {
                    var copy = m_Material == null ? new Material((Shader)null) : new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    copy.m_Owner = this;
                    m_Material = copy;
                }
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];
        float m_StartWidth = 1f, m_EndWidth = 1f;
        Color m_StartColor = Color.white, m_EndColor = Color.white;

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { Array.Resize(ref m_Positions, value); }
        }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public float startWidth { get { return m_StartWidth; } set { m_StartWidth = value; } }
        public float endWidth { get { return m_EndWidth; } set { m_EndWidth = value; } }
        public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
        public Color endColor { get { return m_EndColor; } set { m_EndColor = value; } }
    }

    public class Material : Object
    {
        Shader m_Shader;
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        /// <summary>The renderer whose own copy this is (see Renderer.material).</summary>
        [NonSerialized] internal Renderer m_Owner;

        public Material(Shader shader)
        {
            m_Shader = shader;
            m_Colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            m_Shader = source.m_Shader;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
        }

        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public float GetFloat(string name) { return m_Floats.TryGetValue(name, out var v) ? v : 0f; }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public Color GetColor(string name) { return m_Colors.TryGetValue(name, out var v) ? v : new Color(0f, 0f, 0f, 0f); }
        public void SetColor(string name, Color value) { m_Colors[name] = value; }
    }

    public class Shader : Object
    {
        Shader() { }

        /// <summary>
        /// Unity's Shader.Find returns null for a name it cannot find, but this stub always returns
        /// a new Shader with that name, so a lookup never fails here.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];
        Color[] m_Colors = new Color[0];
        int[] m_Triangles = new int[0];

        // As in Unity, reading an array gives a copy.
        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = (Vector2[])value.Clone(); } }
        public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = (Color[])value.Clone(); } }
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Uv = new Vector2[0];
            m_Colors = new Color[0];
            m_Triangles = new int[0];
        }

        /// <summary>
        /// This is empty here, while Unity recomputes the mesh bounds from the vertices; this stub
        /// keeps no bounds at all.
        /// </summary>
        public void RecalculateBounds() { }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;

        /// <summary>
        /// Unity's MeshFilter.mesh also has a setter, and when a shared mesh exists it returns an
        /// instance copy of it. This stub has no setter and only creates an empty Mesh when none is
        /// held.
        /// </summary>
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) m_Mesh = new Mesh();
                return m_Mesh;
            }
        }
    }

    public enum TextAlignment { Left, Center }
    public enum TextAnchor { UpperLeft, MiddleCenter }

    public sealed class TextMesh : Component
    {
        string m_Text = "";
        int m_FontSize;
        TextAlignment m_Alignment;
        TextAnchor m_Anchor;

        public string text { get { return m_Text; } set { m_Text = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public TextAlignment alignment { get { return m_Alignment; } set { m_Alignment = value; } }
        public TextAnchor anchor { get { return m_Anchor; } set { m_Anchor = value; } }
    }
}

namespace UnityEngine.Rendering
{
    // Scripts import this namespace without using anything from it.
    internal static class RenderingNamespace { }
}
