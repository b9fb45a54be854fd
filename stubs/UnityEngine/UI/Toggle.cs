// Stand-in for UnityEngine.UI.Toggle (Unity UI package): no rendering. Setting isOn to a new value
// invokes onValueChanged (SetIsOnWithoutNotify does not); in an active ToggleGroup turning one on
// turns the others off, and the last one on cannot be turned off unless the group allows it.
// A click (pointer click, submit, or Press() from the host) flips isOn while interactable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition { None = 0, Fade = 1 }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;
        ToggleGroup m_Group;
        PerInstance<ToggleEvent> m_OnValueChanged;

        public Graphic graphic { get; set; }

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged.Get(this, () => new ToggleEvent()); }
            set { m_OnValueChanged.Set(this, value); }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set { SetToggleGroup(value, true); }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        bool InActiveGroup { get { return m_Group != null && m_Group.isActiveAndEnabled && IsActive(); } }

        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            // The group keeps one toggle on unless it allows all to be off.
            if (!value && InActiveGroup && !m_Group.allowSwitchOff && !m_Group.AnyOtherToggleOn(this)) return;
            m_IsOn = value;
            if (value && InActiveGroup) m_Group.NotifyToggleOn(this, sendCallback);
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }

        void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (m_Group != null) m_Group.UnregisterToggle(this);
            if (setMemberValue) m_Group = newGroup;
            if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
            if (newGroup != null && m_IsOn && IsActive() && newGroup.isActiveAndEnabled) newGroup.NotifyToggleOn(this);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetToggleGroup(m_Group, false);
        }

        protected override void OnDisable()
        {
            SetToggleGroup(null, false);
            base.OnDisable();
        }

        public override void Press()
        {
            if (!IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            Press();
        }

        public virtual void OnSubmit(BaseEventData eventData) { Press(); }
    }
}
