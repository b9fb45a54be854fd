using TMPro;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The in-game notice (view ui_base/message_tip2): the child named after the message type is
    /// shown with the text, which fades out after 2 seconds. Each read of Inst opens a new one.
    /// </summary>
    public class MessageTip2 : MonoBehaviour
    {
        public enum MessageTypes
        {
            skill,
        }

        public TextMeshProUGUI textTips;

        public static MessageTip2 Inst
        {
            get { return UIPopup.Load<MessageTip2>("ui_base", "message_tip2"); }
        }

        public void Show(string text, MessageTypes type)
        {
            textTips.text = text;
            transform.Find(type.ToString())?.gameObject.SetActive(true);
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.FadeTo(0.3f, 0f),
                GAction.RemoveSelf()));
        }
    }
}
