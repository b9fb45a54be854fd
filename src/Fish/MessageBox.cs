using System;
using TMPro;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The message box (view ui_base/message_box): a text with an OK button, or OK and Cancel.
    /// A button runs its handler and closes the box. Each read of Inst opens a new box.
    /// </summary>
    public class MessageBox : WindowBase
    {
        public TextMeshProUGUI textContent;
        public TextMeshProUGUI textOk;
        public Button btnOk;
        public Button btnCancel;

        Action onDestroy;

        public static MessageBox Inst
        {
            get { return UIPopup.Load<MessageBox>("ui_base", "message_box"); }
        }

        public void Show(string text)
        {
            Fill(text, null, false, null);
        }

        public void Show(Action ok, string text)
        {
            Fill(text, ok, false, null);
        }

        public void Show(MessageCallback ok, MessageCallback cancel, string text)
        {
            Fill(text, ok == null ? (Action)null : ok.Invoke, true, cancel == null ? (Action)null : cancel.Invoke);
        }

        /// <summary>OK and Cancel, with okText on the OK button.</summary>
        public void ShowWithChangeBtnText(Action ok, Action cancel, string text, string okText)
        {
            Fill(text, ok, true, cancel);
            textOk.text = okText;
        }

        /// <summary>OK only; destroyed runs whenever the box goes away, by a button or otherwise.</summary>
        public void ShowWithDestroy(Action ok, string text, Action destroyed)
        {
            Fill(text, ok, false, null);
            onDestroy = destroyed;
        }

        void Fill(string text, Action ok, bool withCancel, Action cancel)
        {
            textContent.text = text;
            btnOk.onClick.RemoveAllListeners();
            btnOk.onClick.AddListener(() => Close(ok));
            btnCancel.gameObject.SetActive(withCancel);
            btnCancel.onClick.RemoveAllListeners();
            btnCancel.onClick.AddListener(() => Close(cancel));
        }

        void Close(Action handler)
        {
            btnOk.onClick.RemoveAllListeners();
            btnCancel.onClick.RemoveAllListeners();
            handler?.Invoke();
            CloseWindow();
        }

        void OnDestroy()
        {
            var destroyed = onDestroy;
            onDestroy = null;
            destroyed?.Invoke();
        }
    }
}
