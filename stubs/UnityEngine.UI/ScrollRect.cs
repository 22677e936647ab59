// Stands in for Unity's UI ScrollRect: a drag moves its content by the pointer's travel, measured
// in the scroll view's plane (no elasticity, inertia or clamping).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unity's ScrollRect also has scrollbars, onValueChanged and normalizedPosition, and none of
    /// these exist here.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        Vector2 m_PointerStartLocalCursor, m_ContentStartPosition;
        bool m_Dragging;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }

        /// <summary>
        /// There is no viewport field here, so the view is always this object's own rect, where
        /// Unity uses the viewport when one is set.
        /// </summary>
        RectTransform viewRect { get { return (RectTransform)transform; } }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
            m_PointerStartLocalCursor = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out m_PointerStartLocalCursor);
            m_ContentStartPosition = m_Content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            Vector2 localCursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out localCursor)) return;
            Vector2 position = m_ContentStartPosition + (localCursor - m_PointerStartLocalCursor);
            if (!m_Horizontal) position.x = m_Content.anchoredPosition.x;
            if (!m_Vertical) position.y = m_Content.anchoredPosition.y;
            m_Content.anchoredPosition = position;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_Dragging = false;
        }
    }
}
