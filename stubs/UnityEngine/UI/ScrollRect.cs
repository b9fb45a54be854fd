// Stand-in for UnityEngine.UI.ScrollRect (Unity UI package): no layout runs, so the normalized
// positions are kept as set (0..1 expected) and reported through onValueChanged when they change.
// A drag sent to it moves the content by the drag's delta on the axes that scroll. A view cannot
// set a stand-in's fields, so an unset content is the child "Viewport/Content" (Unity's default).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted = 0, Elastic = 1, Clamped = 2 }
        public enum ScrollbarVisibility { Permanent = 0, AutoHide = 1, AutoHideAndExpandViewport = 2 }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        Vector2 m_Normalized = new Vector2(0f, 1f);
        PerInstance<ScrollRectEvent> m_OnValueChanged;
        bool m_Dragging;

        RectTransform m_Content;

        public RectTransform content
        {
            get { return m_Content != null ? m_Content : (m_Content = transform.Find("Viewport/Content") as RectTransform); }
            set { m_Content = value; }
        }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public float scrollSensitivity { get; set; } = 1f;
        public Vector2 velocity { get; set; }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged.Get(this, () => new ScrollRectEvent()); }
            set { m_OnValueChanged.Set(this, value); }
        }

        public Vector2 normalizedPosition
        {
            get { return m_Normalized; }
            set { SetNormalized(value); }
        }
        public float horizontalNormalizedPosition
        {
            get { return m_Normalized.x; }
            set { SetNormalized(new Vector2(value, m_Normalized.y)); }
        }
        public float verticalNormalizedPosition
        {
            get { return m_Normalized.y; }
            set { SetNormalized(new Vector2(m_Normalized.x, value)); }
        }

        void SetNormalized(Vector2 v)
        {
            if (v == m_Normalized) return;
            m_Normalized = v;
            onValueChanged.Invoke(v);
        }

        public virtual void Rebuild(CanvasUpdate executing) { }
        public virtual void LayoutComplete() { }
        public virtual void GraphicUpdateComplete() { }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            velocity = Vector2.zero;
        }
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            m_Dragging = true;
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null) return;
            Vector2 d = eventData.delta;
            if (!horizontal) d.x = 0;
            if (!vertical) d.y = 0;
            // The content moves but normalizedPosition keeps its value and onValueChanged is not
            // invoked. In Unity a drag changes the normalized position and invokes the event.
            content.anchoredPosition += d;
        }
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_Dragging = false;
        }
        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive() || content == null) return;
            Vector2 d = data.scrollDelta;
            d.y *= -1;
            if (!horizontal) d.x = 0;
            if (!vertical) d.y = 0;
            // A wheel delta on the axis that does not scroll is simply dropped. When only one axis
            // scrolls, Unity moves the larger delta onto that axis.
            content.anchoredPosition += d * scrollSensitivity;
        }

        protected override void OnDisable()
        {
            m_Dragging = false;
            velocity = Vector2.zero;
            base.OnDisable();
        }
    }
}
