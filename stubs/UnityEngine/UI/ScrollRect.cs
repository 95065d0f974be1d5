// Stand-in for UnityEngine.UI.ScrollRect (Unity's UI): a drag moves the content by the pointer's delta. Nothing is
// drawn, so there is no elasticity or inertia.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IDragHandler
    {
        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (m_Content == null || !isActiveAndEnabled) return;
            Vector2 p = m_Content.anchoredPosition;
            if (m_Horizontal) p.x += eventData.delta.x;
            if (m_Vertical) p.y += eventData.delta.y;
            m_Content.anchoredPosition = p;
        }
    }
}
