// Stand-in for UnityEngine.Material (Unity engine): holds the shader properties set on it (main texture, colour,
// texture offset, render queue, named floats/vectors/colours/matrices). Nothing is drawn with them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, object> m_Props = new Dictionary<string, object>();
        int m_RenderQueue = 2000;      // the geometry queue of an ordinary opaque shader
        internal Renderer m_Owner;     // the renderer this is the own instance of (Renderer.material)

        public Material() { }

        // A copy of another material (what Renderer.material makes, as Unity does).
        internal Material(Material source)
        {
            m_Props = new Dictionary<string, object>(source.m_Props);
            m_RenderQueue = source.m_RenderQueue;
            name = source.name + " (Instance)";
        }

        public Texture mainTexture
        {
            get { return Get<Texture>("_MainTex", null); }
            set { Set("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return Get("_MainTex:offset", Vector2.zero); }
            set { Set("_MainTex:offset", value); }
        }

        public Color color
        {
            get { return Get("_Color", Color.white); }
            set { Set("_Color", value); }
        }

        public int renderQueue
        {
            get { return m_RenderQueue; }
            set { m_RenderQueue = value; }
        }

        public void SetFloat(string name, float value) { Set(name, value); }
        public void SetVector(string name, Vector4 value) { Set(name, value); }
        public void SetMatrix(string name, Matrix4x4 value) { Set(name, value); }

        public void SetColor(string name, Color value) { Set(name, value); }

        public void SetTextureOffset(string name, Vector2 value) { Set(name + ":offset", value); }

        T Get<T>(string key, T otherwise)
        {
            object v;
            return m_Props.TryGetValue(key, out v) && v is T ? (T)v : otherwise;
        }

        // Copy on write: a memberwise clone of this material never shares changes with it.
        void Set(string key, object value)
        {
            Dictionary<string, object> props = new Dictionary<string, object>(m_Props);
            props[key] = value;
            m_Props = props;
        }
    }
}
