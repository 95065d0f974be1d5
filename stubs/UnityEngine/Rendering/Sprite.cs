// Stand-in for UnityEngine.Sprite (Unity engine): a named area of a texture. Nothing is drawn.
namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Texture2D m_Texture;
        Rect m_Rect;
        Vector2 m_Pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = pivot };
        }
    }
}
