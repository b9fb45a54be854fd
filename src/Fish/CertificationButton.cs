/*
 * Runs the countdown on the lobby certification button and opens the certification window at set
 * points. An unverified player counts down Certificate.leftTime; a verified one counts down
 * Certificate.bindNumberleftTime. Each tick writes the remaining seconds back into that shared
 * field, so the Certification window reads the current value when it opens. Time is tracked as an
 * end tick compared against Utils.Tick each second, and ResetCount switches a running button over
 * to the bind countdown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class CertificationButton : MonoBehaviour
    {
        public Text leftTime;

        /// <summary>
        /// End tick and last computed seconds, shared by both countdowns; Start and ResetCount
        /// leave only one of them running.
        /// </summary>
        long localEndTime;
        long localLeftTime;

        /// <summary>
        /// Starts whichever countdown matches the certification state; with nothing left it only
        /// shows 00:00 and starts no timer.
        /// </summary>
        void Start()
        {
            if (Certificate.inst.isCertification)
            {
                if (Certificate.bindNumberleftTime > 0)
                {
                    localEndTime = Utils.Tick + Certificate.bindNumberleftTime * 1000;
                    SetLeftTime(Certificate.bindNumberleftTime);
                    InvokeRepeating("CountDownBindNumber", 0, 1f);
                }
                else
                {
                    leftTime.text = "00:00";
                }
            }
            else
            {
                if (Certificate.leftTime > 0)
                {
                    localEndTime = Utils.Tick + Certificate.leftTime * 1000;

                    SetLeftTime(Certificate.leftTime);

                    InvokeRepeating("CountDown", 0, 1f);
                }
                else
                {
                    leftTime.text = "00:00";
                }
            }
        }

        /// <summary>
        /// Cancels both timers before restarting, so the unverified countdown cannot run alongside
        /// the bind countdown, then counts Certificate.bindNumberleftTime from now.
        /// </summary>
        public void ResetCount()
        {
            CancelInvoke("CountDown");
            CancelInvoke("CountDownBindNumber");
            localEndTime = Utils.Tick + Certificate.bindNumberleftTime* 1000;
            SetLeftTime(Certificate.bindNumberleftTime);
            InvokeRepeating("CountDownBindNumber", 0, 1f);
        }

        /// <summary>
        /// Opens the window on the identity step (0) while unverified, otherwise on the phone step
        /// (1).
        /// </summary>
        public void OnButtonClick()
        {
            if (!Certificate.inst.isCertification)
            {
                EventCenter.Trigger("certification_open", 0);
            }
            else
            {
                EventCenter.Trigger("certification_open", 1);
            }
        }

        /// <summary>
        /// Writing leftTime back keeps the shared value current between window openings.
        /// </summary>
        void CountDown()
        {
            localLeftTime = (localEndTime - Utils.Tick) / 1000;
            Certificate.leftTime = (int)localLeftTime;
            // If certification happened while this timer ran, reaching zero removes the button.
            if (Certificate.inst.isCertification)
            {
                if (localLeftTime >= 1)
                {
                    SetLeftTime(localLeftTime);
                }
                else
                {
                    leftTime.text = "00:00";
                    CancelInvoke("CountDown");
                    Destroy(this.gameObject);
                }
            }
            else
            {
                if (localLeftTime >= 1)
                {
                    // While unverified, the window is pushed open when the stored whole-second
                    // value equals 1800 or 600, and again when the countdown ends.
                    if (Certificate.leftTime == 1800)
                    {
                        EventCenter.Trigger("certification_open", 0);
                    }
                    if (Certificate.leftTime == 600)
                    {
                        EventCenter.Trigger("certification_open", 0);
                    }
                    SetLeftTime(localLeftTime);

                }
                else
                {
                    leftTime.text = "00:00";
                    CancelInvoke("CountDown");

                    EventCenter.Trigger("certification_open", 0);
                }
            }
        }

        /// <summary>
        /// Same pattern for bindNumberleftTime; at zero the button object is destroyed, which also
        /// ends its repeating invoke.
        /// </summary>
        void CountDownBindNumber()
        {
            localLeftTime = (localEndTime - Utils.Tick) / 1000;
            Certificate.bindNumberleftTime = (int)localLeftTime;
            if (localLeftTime >= 1)
            {
                SetLeftTime(localLeftTime);
            }
            else
            {
                leftTime.text = "00:00";
                CancelInvoke("CountDown");

                Destroy(this.gameObject);
            }
        }

        /// <summary>
        /// Same formatting as Certification.SetLeftTime, except that more than 86400 seconds shows
        /// the day count with a day suffix.
        /// </summary>
        void SetLeftTime(long seconds, bool showHourForever = false)
        {
            int day = 0;
            int hour;
            int minute;
            int second;
            string text_day;
            string text_hour;
            string text_min;
            string text_sec;

            if (seconds > 86400)
            {
                day = (int)(seconds / 86400);
                text_day = day.ToString();
            }
            else
            {
                day = 0;
                text_day = "";
            }

            seconds = (int)(seconds % 86400);
            second = (int)(seconds % 60);
            if (second < 10)
            {
                text_sec = "0" + second;
            }
            else
            {
                text_sec = second.ToString();
            }

            hour = (int)(seconds / 3600);
            if (hour == 0)
            {
                if (showHourForever)
                {
                    text_hour = "00:";
                }
                else
                {
                    text_hour = "";
                }
                minute = (int)(seconds / 60);
            }
            else
            {
                if (hour < 10)
                {
                    text_hour = "0" + hour;
                }
                else
                {
                    text_hour = hour.ToString();
                }
                minute = (int)(seconds / 60) % 60;
                text_hour += "时";
            }

            if (minute < 10)
            {
                text_min = "0" + minute;
            }
            else
            {
                text_min = minute.ToString();
            }

            if (day > 0)
            {
                leftTime.text = text_day + "天";
            }
            else
            {
                leftTime.text = text_hour + text_min + ":" + text_sec;
            }
        }
    }
}
