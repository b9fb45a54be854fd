// Stand-in for TMPro.TMP_InputField (TextMesh Pro package): no keyboard or rendering. Setting
// text to a new value invokes onValueChanged and shows it on textComponent. The host ends an
// edit with EndEdit(), which invokes onEndEdit.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        string m_Text = "";
        TMP_Text m_TextComponent;
        PerInstance<OnChangeEvent> m_OnValueChanged;
        PerInstance<SubmitEvent> m_OnEndEdit;

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged.Get(this, () => new OnChangeEvent()); } set { m_OnValueChanged.Set(this, value); } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit.Get(this, () => new SubmitEvent()); } set { m_OnEndEdit.Set(this, value); } }
        public TMP_Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }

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
                m_TextComponent.text = m_Text;
        }

        /// <summary>Stand-in only: the host ends an edit, as Enter or leaving the field does.</summary>
        public void EndEdit(bool submit = true) { onEndEdit.Invoke(m_Text); }
    }
}
