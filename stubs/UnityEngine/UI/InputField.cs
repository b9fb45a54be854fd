// Stand-in for UnityEngine.UI.InputField (Unity UI package): no keyboard or rendering. Setting
// text to a new value invokes onValueChanged and shows it on textComponent (masked for
// passwords). The host ends an edit with EndEdit(), which invokes onEndEdit.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

        [Serializable] public class EndEditEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        string m_Text = "";
        Text m_TextComponent;
        PerInstance<OnChangeEvent> m_OnValueChanged;
        PerInstance<EndEditEvent> m_OnEndEdit;

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged.Get(this, () => new OnChangeEvent()); } set { m_OnValueChanged.Set(this, value); } }
        public EndEditEvent onEndEdit { get { return m_OnEndEdit.Get(this, () => new EndEditEvent()); } set { m_OnEndEdit.Set(this, value); } }
        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
        public ContentType contentType { get; set; } = ContentType.Standard;

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                UpdateLabel();
                onValueChanged.Invoke(m_Text);
            }
        }

        void UpdateLabel()
        {
            if (m_TextComponent != null)
                m_TextComponent.text = contentType == ContentType.Password ? new string('*', m_Text.Length) : m_Text;
        }

        /// <summary>Stand-in only: the host ends an edit, as Enter or leaving the field does.</summary>
        public void EndEdit(bool submit = true) { onEndEdit.Invoke(m_Text); }
    }
}
