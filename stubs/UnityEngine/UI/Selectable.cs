// Stand-in for UnityEngine.UI.Selectable (Unity UI package): interactable state, target graphic,
// colours and selection are kept; nothing is drawn. IsInteractable also honours the CanvasGroups
// above, as in Unity. Press() is the stand-in's way for the host to click: each control says what
// a click does (Button invokes onClick, Toggle flips isOn), and nothing happens unless the control
// is active, enabled and interactable.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = new Color32(255, 255, 255, 255),
                    highlightedColor = new Color32(245, 245, 245, 255),
                    pressedColor = new Color32(200, 200, 200, 255),
                    selectedColor = new Color32(245, 245, 245, 255),
                    disabledColor = new Color32(200, 200, 200, 128),
                    colorMultiplier = 1f,
                    fadeDuration = 0.1f,
                };
            }
        }
    }

    [Serializable]
    public struct SpriteState
    {
    }

    [Serializable]
    public class AnimationTriggers
    {
    }

    public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition { None = 0, ColorTint = 1, SpriteSwap = 2, Animation = 3 }

        static readonly List<Selectable> s_Selectables = new List<Selectable>();

        bool m_Interactable = true;
        Graphic m_TargetGraphic;
        bool m_PointerInside, m_PointerDown, m_HasSelection;

        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                    EventSystem.current.SetSelectedGameObject(null);
            }
        }

        /// <summary>The graphic set, else the one on the same object (what the editor fills in).</summary>
        public Graphic targetGraphic
        {
            get { return m_TargetGraphic != null ? m_TargetGraphic : (gameObject != null ? GetComponent<Graphic>() : null); }
            set { m_TargetGraphic = value; }
        }

        /// <summary>The target graphic as an Image. An object with no graphic at all gets a blank Image,
        /// standing in for the art of the prefab.</summary>
        public Image image
        {
            get
            {
                var g = targetGraphic;
                if (g == null && gameObject != null) { g = gameObject.AddComponent<Image>(); m_TargetGraphic = g; }
                return g as Image;
            }
            set { m_TargetGraphic = value; }
        }

        public Animator animator { get { return GetComponent<Animator>(); } }

        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled)
                {
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) break;
                }
            }
            return true;
        }

        /// <summary>Stand-in only: a click on the control by the host (see the file comment).</summary>
        public virtual void Press() { }

        public virtual void Select()
        {
            var es = EventSystem.current;
            if (es == null || es.alreadySelecting) return;
            es.SetSelectedGameObject(gameObject);
        }

        public virtual void OnMove(AxisEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable()) Select();
            m_PointerDown = true;
        }
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            m_PointerDown = false;
        }
        public virtual void OnPointerEnter(PointerEventData eventData) { m_PointerInside = true; }
        public virtual void OnPointerExit(PointerEventData eventData) { m_PointerInside = false; }
        public virtual void OnSelect(BaseEventData eventData) { m_HasSelection = true; }
        public virtual void OnDeselect(BaseEventData eventData) { m_HasSelection = false; }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_Selectables.Contains(this)) s_Selectables.Add(this);
        }

        protected override void OnDisable()
        {
            s_Selectables.Remove(this);
            m_PointerDown = m_PointerInside = false;
            base.OnDisable();
        }
    }
}
