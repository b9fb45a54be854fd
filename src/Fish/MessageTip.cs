using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// A short notice (view ui_base/message_tip) that fades out and goes away after its delay.
    /// Each read of Inst opens a new tip.
    /// </summary>
    public class MessageTip : MonoBehaviour
    {
        public Image bg;
        public TextMeshProUGUI textTips;

        public static MessageTip Inst
        {
            get { return UIPopup.Load<MessageTip>("ui_base", "message_tip"); }
        }

        public void Show(string text, float delay = 2f)
        {
            textTips.text = text;
            gameObject.StopAllActions();
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(delay),
                GAction.FadeTo(0.3f, 0f),
                GAction.RemoveSelf()));
        }
    }
}
