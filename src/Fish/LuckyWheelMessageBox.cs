/*
 * Popup that shows a given detail line with a fixed localized second line and, when clicked, opens
 * the lucky_wheel_start popup and destroys itself.
 */
using TMPro;
using UnityEngine;

namespace Fish
{
    public class LuckyWheelMessageBox : WindowBase
    {
        public TextMeshProUGUI text1;
        public TextMeshProUGUI text2;

        #region Inst

        /// <summary>
        /// Each access calls UIPopup.Load again and returns that popup's component, or null when
        /// loading fails; _messageBox only keeps the last one.
        /// </summary>
        public static LuckyWheelMessageBox Inst
        {
            get
            {
                GameObject msg = UIPopup.Load("ui_lucky_wheel", "lucky_wheel_message_box", false);
                if (msg != null)
                {
                    _messageBox = msg.GetComponent<LuckyWheelMessageBox>();
                    return _messageBox;
                }
                return null;
            }
        }
        #endregion


        public void Show(string detail)
        {
            this.text1.text = detail;
            this.text2.text = Config.Str("string_chongzhichenggong_xyzzz");
        }

        void Update()
        {

        }

        /// <summary>
        /// 点击消息框
        /// </summary>
        public void OnClick()
        {
            UIPopup.Load("ui_lucky_wheel", "lucky_wheel_start", false);
            Destroy(gameObject);
        }

        static LuckyWheelMessageBox _messageBox;
    }
}
