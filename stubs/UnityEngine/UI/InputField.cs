// Stand-in for UnityEngine.UI.InputField (Unity UI package): no keyboard or rendering. Setting
// text to a new value invokes onValueChanged (SetTextWithoutNotify does not) and shows it on
// textComponent; characterLimit cuts it. The host ends an edit with EndEdit() (stand-in:
// onSubmit when submitting, then onEndEdit) or DeactivateInputField() (onEndEdit).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IUpdateSelectedHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class EndEditEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        string m_Text = "";
        int m_CharacterLimit;
        Text m_TextComponent;
        PerInstance<OnChangeEvent> m_OnValueChanged;
        PerInstance<EndEditEvent> m_OnEndEdit;
        PerInstance<SubmitEvent> m_OnSubmit;

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged.Get(this, () => new OnChangeEvent()); } set { m_OnValueChanged.Set(this, value); } }
        public EndEditEvent onEndEdit { get { return m_OnEndEdit.Get(this, () => new EndEditEvent()); } set { m_OnEndEdit.Set(this, value); } }
        public SubmitEvent onSubmit { get { return m_OnSubmit.Get(this, () => new SubmitEvent()); } set { m_OnSubmit.Set(this, value); } }
        public OnValidateInput onValidateInput { get; set; }

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
        public Graphic placeholder { get; set; }
        public ContentType contentType { get; set; } = ContentType.Standard;
        public InputType inputType { get; set; } = InputType.Standard;
        public CharacterValidation characterValidation { get; set; } = CharacterValidation.None;
        public LineType lineType { get; set; } = LineType.SingleLine;
        public bool readOnly { get; set; }
        public bool shouldHideMobileInput { get; set; }
        public bool shouldActivateOnSelect { get; set; } = true;
        public char asteriskChar { get; set; } = '*';
        public Color caretColor { get; set; } = new Color(0.19607843f, 0.19607843f, 0.19607843f, 1f);
        public bool customCaretColor { get; set; }
        public Color selectionColor { get; set; } = new Color(0.65882355f, 0.80784315f, 1f, 0.7529412f);
        public float caretBlinkRate { get; set; } = 0.85f;
        public int caretWidth { get; set; } = 1;
        public int caretPosition { get; set; }
        public int selectionAnchorPosition { get; set; }
        public int selectionFocusPosition { get; set; }
        public bool multiLine { get { return lineType != LineType.SingleLine; } }
        public bool isFocused { get; private set; }
        public bool wasCanceled { get; private set; }

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit) SetText(m_Text.Substring(0, m_CharacterLimit), true);
            }
        }

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string input) { SetText(input, false); }

        protected virtual void SetText(string value, bool sendCallback)
        {
            value = value ?? "";
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (m_Text == value) return;
            m_Text = value;
            caretPosition = selectionAnchorPosition = selectionFocusPosition = value.Length;
            UpdateLabel();
            if (sendCallback) onValueChanged.Invoke(m_Text);
        }

        void UpdateLabel()
        {
            if (m_TextComponent != null)
                m_TextComponent.text = contentType == ContentType.Password || inputType == InputType.Password ? new string(asteriskChar, m_Text.Length) : m_Text;
            if (placeholder != null) placeholder.enabled = m_Text.Length == 0;
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            isFocused = true;
            wasCanceled = false;
        }

        public void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }

        /// <summary>Stand-in only: the host ends an edit, as Enter (submit) or leaving the field does.</summary>
        public void EndEdit(bool submit = true)
        {
            isFocused = false;
            if (submit) onSubmit.Invoke(m_Text);
            onEndEdit.Invoke(m_Text);
        }

        /// <summary>Stand-in only: the host clicks the field, which focuses it for typing.</summary>
        public override void Press() { ActivateInputField(); }

        public void ForceLabelUpdate() { UpdateLabel(); }
        public void MoveTextEnd(bool shift) { caretPosition = m_Text.Length; }
        public void MoveTextStart(bool shift) { caretPosition = 0; }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            if (shouldActivateOnSelect) ActivateInputField();
        }
        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            ActivateInputField();
        }
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            if (!isFocused) ActivateInputField();
        }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }

        protected override void OnDisable()
        {
            isFocused = false;
            base.OnDisable();
        }
    }
}
