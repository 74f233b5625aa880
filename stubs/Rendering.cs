// Stand-in for Unity's renderer side: Material, Renderer, MeshRenderer, SkinnedMeshRenderer,
// TrailRenderer, Mesh, MeshFilter, ParticleSystem, GUI/GUIStyle, UIVertex. They hold their values
// and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        internal Renderer owner;

        // A blank placeholder (what Resources.Load hands out for art).
        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
        }

        public Color color
        {
            get { return m_Props.TryGetValue("_Color", out object v) ? (Color)v : Color.white; }
            set { m_Props["_Color"] = value; }
        }

        public Texture mainTexture
        {
            get { return m_Props.TryGetValue("_MainTex", out object v) ? (Texture)v : null; }
            set { m_Props["_MainTex"] = value; }
        }

        public Vector2 mainTextureOffset
        {
            get { return m_Props.TryGetValue("_MainTex_Offset", out object v) ? (Vector2)v : Vector2.zero; }
            set { m_Props["_MainTex_Offset"] = value; }
        }

        public Vector2 mainTextureScale
        {
            get { return m_Props.TryGetValue("_MainTex_Scale", out object v) ? (Vector2)v : Vector2.one; }
            set { m_Props["_MainTex_Scale"] = value; }
        }

        // The stand-in's shader has _Color and _MainTex, plus whatever was set on it.
        public bool HasProperty(string propertyName)
        {
            return propertyName == "_Color" || propertyName == "_MainTex" || m_Props.ContainsKey(propertyName);
        }

        public void SetColor(string propertyName, Color color) { m_Props[propertyName] = color; }

        public Color GetColor(string propertyName) { return m_Props.TryGetValue(propertyName, out object v) ? (Color)v : Color.black; }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[1];
        bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        // Like Unity, reading material/materials gives this renderer its own copies.
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = Own(m_Materials[0]);
                return m_Materials[0];
            }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material[] materials
        {
            get
            {
                var copy = new Material[m_Materials.Length];
                for (int i = 0; i < copy.Length; i++) copy[i] = m_Materials[i] = Own(m_Materials[i]);
                return copy;
            }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        Material Own(Material m)
        {
            if (m != null && m.owner == this) return m;
            Material own = m != null ? new Material(m) { name = m.name + " (Instance)" } : new Material { name = "Default-Material (Instance)" };
            own.owner = this;
            return own;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class Mesh : Object
    {
        /// <summary>
        /// These auto-properties hand back the very array that was set, whereas Unity's Mesh
        /// getters return a fresh copy on each read, so changing a read array alters this mesh here
        /// but not in Unity.
        /// </summary>
        public Vector3[] vertices { get; set; }
        public Vector3[] normals { get; set; }
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }

        /// <summary>
        /// Does nothing here; Unity recomputes the mesh's bounding volume from its vertices.
        /// </summary>
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing here; in Unity it starts the system emitting particles.
        /// </summary>
        public void Play() { }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { OnlyInOnGUI(); }

        public static void DrawTexture(Rect position, Texture image) { OnlyInOnGUI(); }

        // as in Unity, a GUI call outside OnGUI throws
        static void OnlyInOnGUI()
        {
            if (!Engine.inGUI) throw new System.ArgumentException("You can only call GUI functions from inside OnGUI.");
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}
