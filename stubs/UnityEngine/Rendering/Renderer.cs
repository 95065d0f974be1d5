// Stand-in for UnityEngine.Renderer and its kinds MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, TrailRenderer,
// and for MeshFilter (Unity engine). Nothing is drawn: a renderer holds its on/off flag and its materials; reading
// `material`/`materials` gives this renderer its own copies of them, as in Unity. The screen (`tree`) shows the
// texture a renderer that is on draws.
namespace UnityEngine
{
    public class Renderer : Component, StandIn.IShowsOnScreen
    {
        bool m_Enabled = true;
        [SerializeField] Material m_Material;          // the first material slot
        Material[] m_More = new Material[0];            // further slots

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        string StandIn.IShowsOnScreen.ScreenText
        {
            get { return m_Enabled && m_Material != null && m_Material.mainTexture != null ? m_Material.mainTexture.name : null; }
        }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        public Material[] sharedMaterials
        {
            get
            {
                if (m_Material == null) return new Material[0];
                Material[] all = new Material[1 + m_More.Length];
                all[0] = m_Material;
                m_More.CopyTo(all, 1);
                return all;
            }
            set
            {
                m_Material = value != null && value.Length > 0 ? value[0] : null;
                m_More = new Material[value != null && value.Length > 1 ? value.Length - 1 : 0];
                if (m_More.Length > 0) System.Array.Copy(value, 1, m_More, 0, m_More.Length);
            }
        }

        // This renderer's own instance of its first material (a renderer without one gets a new default material).
        public Material material
        {
            get
            {
                if (m_Material == null) m_Material = new Material { name = "Default-Material (Instance)", m_Owner = this };
                else if (m_Material.m_Owner != this) m_Material = Own(m_Material);
                return m_Material;
            }
            set { m_Material = value; }
        }

        public Material[] materials
        {
            get
            {
                Material first = material;
                Material[] more = new Material[m_More.Length];
                for (int i = 0; i < more.Length; i++)
                    more[i] = m_More[i] == null || m_More[i].m_Owner == this ? m_More[i] : Own(m_More[i]);
                m_More = more;
                return sharedMaterials;
            }
            set { sharedMaterials = value; }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get { return Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale); }
        }

        Material Own(Material shared)
        {
            Material m = new Material(shared);
            m.m_Owner = this;
            return m;
        }
    }

    // What `tree` prints for a mesh: its material's main texture (the picture on a box or a card), while shown.
    public class MeshRenderer : Renderer, StandIn.IShowsOnScreen
    {
        public string ScreenText
        {
            get { return enabled && sharedMaterial != null && sharedMaterial.mainTexture != null ? sharedMaterial.mainTexture.name : ""; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        bool m_UpdateWhenOffscreen;

        public bool updateWhenOffscreen
        {
            get { return m_UpdateWhenOffscreen; }
            set { m_UpdateWhenOffscreen = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        Color m_Color = Color.white;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class TrailRenderer : Renderer { }

    public class MeshFilter : Component { }
}
