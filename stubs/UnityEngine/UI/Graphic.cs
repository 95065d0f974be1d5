// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic, Text and Image (Unity's UI): nothing is drawn; a text
// holds its string and an image its sprite and fill amount, which is what `tree` shows of them.
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour { }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic, IShowsOnScreen
    {
        [SerializeField] string m_Text = "";

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public string ScreenText { get { return m_Text; } }
    }

    public class Image : MaskableGraphic, IShowsOnScreen
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // The sprite's name (a sprite made in code by Sprite.Create has none: its texture's), and the fill when not full.
        public string ScreenText
        {
            get
            {
                string name = m_Sprite == null ? "" : m_Sprite.name != "" ? m_Sprite.name : m_Sprite.m_Texture != null ? m_Sprite.m_Texture.name : "";
                return m_FillAmount < 1f ? name + " " + m_FillAmount.ToString("0.##") : name;
            }
        }
    }
}
