/*
 * Button that opens the "dole_main" popup and shows the time left until DoleData's end time. Start
 * sets the text at once, and it is refreshed every second after that. Once no time is left, the
 * tick stops and "dole_end" is triggered a single time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class DoleBtn : MonoBehaviour
    {
        public Text countdown;

        public void OnBtnDole()
        {
            UIPopup.Load("ui_dole", "dole_main", true);
        }

        void Start()
        {
            long dif = DoleData.inst.info.endTime - Utils.GetTimeStamp();
            countdown.text = Utils.FormatCountdown(dif);
            InvokeRepeating("OnTick", 1, 1);
        }

        void OnTick()
        {
            long dif = DoleData.inst.info.endTime - Utils.GetTimeStamp();
            if (dif > 0)
            {
                countdown.text = Utils.FormatCountdown(dif);
            }
            else
            {
                CancelInvoke("OnTick");
                EventCenter.Trigger("dole_end");
            }
        }
    }
}
