// Stand-in for UnityEngine.UI.Button (Unity UI package): no rendering; onClick is invoked by a
// pointer click or submit sent to it, and by Press() (the host's "click" command), only while
// the button is active, enabled and interactable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        PerInstance<ButtonClickedEvent> m_OnClick;

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick.Get(this, () => new ButtonClickedEvent()); }
            set { m_OnClick.Set(this, value); }
        }

        public override void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            Press();
        }

        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }
}
