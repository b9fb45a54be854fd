/*
 * Drives the two-step real-name window: step1 collects a name and ID number for the platform SDK's
 * identity check, and step2 binds a phone number with an SMS code. Listeners on the input fields
 * cache each field's text in private strings, which the button handlers validate before they call
 * the SDK. SDK and server results arrive as EventCenter events subscribed in OnEnable. On success
 * these update the shared Certificate flags and raise certification_close, which CertificationView
 * answers by destroying this window. While the player is unverified, a countdown built from
 * Certificate.leftTime runs; at zero the close button and back-key handling are removed, so the
 * window cannot be dismissed.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using TMPro;

namespace Fish
{
    public class Certification : WindowBase
    {
        /// <summary>
        /// The identity form (name and ID). step2 is the phone-binding form, and ShowCertification
        /// switches between the two.
        /// </summary>
        public UnityEngine.GameObject step1;
        public UnityEngine.GameObject step2;
        public TMP_InputField fullName;
        public TMP_InputField id;
        public TMP_InputField phone;
        public TMP_InputField code;
        public Button btnClose;
        /// <summary>
        /// Shows the unverified countdown, formatted by SetLeftTime.
        /// </summary>
        public TextMeshProUGUI textLeftTime;
        public GameObject btnBack;

        public Button btnCode;
        public Text btnText;
        /// <summary>
        /// Seconds left before another SMS code can be requested; set to 60 each time the SDK
        /// callback starts the cooldown and stepped down by CountCode.
        /// </summary>
        public int countDownTime = 60;
        /// <summary>
        /// True while the SMS cooldown runs; OnSendVcodeBtn returns early while it is set.
        /// </summary>
        public bool isBtnClick = false;

        /// <summary>
        /// Latest text of each input field, kept current by the onValueChanged listeners added in
        /// Start, so the handlers read these instead of the fields.
        /// </summary>
        private string nameStr = "";
        private string idStr = "";
        private string phoneStr = "";
        private string codeStr = "";

        // Use this for initialization
        void Start()
        {
            btnBack.SetActive(Certificate.new_certification);
            fullName.onValueChanged.AddListener(OnNameTextChanged);
            id.onValueChanged.AddListener(OnIdTextChanged);
            code.onValueChanged.AddListener(OnCodeTextChanged);
            phone.onValueChanged.AddListener(OnPhoneTextChanged);
        }

        /// <summary>
        /// Type 0 opens the identity step if the player is still unverified and otherwise changes
        /// nothing. Type 1 opens the phone step, and type 3 picks the identity or phone step by
        /// certification state. Any other value changes nothing.
        /// </summary>
        public void ShowCertification(int type = 0)
        {
            if(type == 0)
            {
                if (!Certificate.inst.isCertification)
                {
                    // The first tick comes after one second; SetLeftTime below fills the label at
                    // once, so it is not blank meanwhile.
                    InvokeRepeating("CountDown", 1, 1f);

                    // Remaining time is kept as an end tick (leftTime seconds scaled by 1000), so
                    // CountDown recomputes it from the clock each tick instead of decrementing a
                    // counter.
                    localEndTime = Utils.Tick + Certificate.leftTime * 1000;

                    // With no time left the window becomes mandatory: the close button is hidden
                    // and the back-key handler is removed.
                    if (Certificate.leftTime <= 0)
                    {
                        btnClose.gameObject.SetActive(false);
                        BackKey.DelBackKey(CloseWindow);
                    }

                    SetLeftTime(Certificate.leftTime);

                    step1.gameObject.SetActive(true);
                    step2.gameObject.SetActive(false);
                }
            }
            else if(type == 1)
            {
                step1.gameObject.SetActive(false);
                step2.gameObject.SetActive(true);
            }
            else if(type == 3)
            {
                if (!Certificate.inst.isCertification)
                {
                    // Same countdown setup as type 0.
                    InvokeRepeating("CountDown", 1, 1f);

                    localEndTime = Utils.Tick + Certificate.leftTime * 1000;

                    if (Certificate.leftTime <= 0)
                    {
                        btnClose.gameObject.SetActive(false);
                        BackKey.DelBackKey(CloseWindow);
                    }

                    SetLeftTime(Certificate.leftTime);
                    step1.gameObject.SetActive(true);
                    step2.gameObject.SetActive(false);
                }
                else
                {
                    step1.gameObject.SetActive(false);
                    step2.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Subscribed only while enabled, so SDK and reward callbacks reach only an active window;
        /// OnDisable removes the same four handlers.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Listen("bind_sns_id_succ", OnSdkBindSnidSuccess);
            EventCenter.Listen("do_useridentify_success", OnSdkDoUserIdentifySuccess);
            EventCenter.Listen("certification_reward", OnEvtCertificationReward);
            EventCenter.Listen("bind_phone_reward", OnEvtBindPhoneReward);
        }

        void OnDisable()
        {
            // The lobby notice is asked to show whenever this window is disabled, including when
            // it is destroyed.
            LobbyPopNotice.inst.ShowNotice();
            EventCenter.Ignore("bind_sns_id_succ", OnSdkBindSnidSuccess);
            EventCenter.Ignore("do_useridentify_success", OnSdkDoUserIdentifySuccess);
            EventCenter.Ignore("certification_reward", OnEvtCertificationReward);
            EventCenter.Ignore("bind_phone_reward", OnEvtBindPhoneReward);
        }

        private void OnNameTextChanged(string text)
        {
            nameStr = text;
        }

        private void OnIdTextChanged(string text)
        {
            idStr = text;
        }

        private void OnCodeTextChanged(string text)
        {
            codeStr = text;
        }

        private void OnPhoneTextChanged(string text)
        {
            phoneStr = text;
        }

        public void BtnBack()
        {
            EventCenter.Trigger("certification_close");
        }
        
        /// <summary>
        /// Inside a room (roomId above zero), an unverified player gets the login-limit tip (code
        /// 1) instead of the window closing; everywhere else the window just closes.
        /// </summary>
        public void OnBtnClose()
        {
            if(Game.roomId>0)
            {
                if (!Certificate.inst.isCertification)
                {
                    EventCenter.Trigger("certification_tip", 1);
                }
                else
                {
                    EventCenter.Trigger("certification_close");
                }
            }
            else
            {
                EventCenter.Trigger("certification_close");
            }
        }

        /// <summary>
        /// One button serves both steps, chosen by certification state: once verified it submits
        /// the phone binding, otherwise it submits the identity data.
        /// </summary>
        public void OnBtnReward()
        {
            if (Certificate.inst.isCertification)
            {
                if (Utils.CheckPhoneNumberFormat(phoneStr) && Utils.CheckVerificationCodeFormat(codeStr))
                {
                    Framework4Unity.Instance.sdkInterface.binbSnid(phoneStr, codeStr, Me.userId.ToString());
                } else
                {
                    // A bad phone number or code clears the stored mobile number and the cached
                    // code string before the error shows.
                    Me.mobile = 0;
                    codeStr = "";
                    MessageTip.Inst.Show("手机号验证码错误", 2f);
                }

            }
            else
            {
                // Accepts an ID that passes either the 15 or the 18 variant check in Utils; the
                // name is not checked locally.
                bool id_session = Utils.CheckIDCard15(idStr) || Utils.CheckIDCard18(idStr);
                if (id_session)
                {
                    Framework4Unity.Instance.sdkInterface.DoUserIdentify(nameStr, idStr);
                } else
                {
                    idStr = "";
                    MessageTip.Inst.Show("您输入的实名信息有误，请仔细核对输入是否正确", 2f);
                }
            }
        }

        /// <summary>
        /// The SDK confirmed the identity, so this marks the player certified, starts the
        /// 1800-second bindNumberleftTime countdown that CertificationButton reads, requests the
        /// certification reward and reports to the SDK. The window stays open until the server's
        /// reward event arrives.
        /// </summary>
        public void OnSdkDoUserIdentifySuccess(object[] arr)
        {
            Certificate.inst.isCertification = true;

            Certificate.bindNumberleftTime = 1800;
            NetSender.CertificationReward();
            Framework4Unity.Instance.sdkInterface.ReportCertificate();
        }

        /// <summary>
        /// phoneStr is parsed as a number and stored as the player's mobile, then the bind reward
        /// is requested from the server.
        /// </summary>
        public void OnSdkBindSnidSuccess(object[] arr)
        {
            Me.mobile = long.Parse(phoneStr);
            Certificate.inst.isBindPhone = true;
            NetSender.BindPhoneReward();
        }

        /// <summary>
        /// The server's reward confirmations are where the window closes, through
        /// certification_close handled by CertificationView.
        /// </summary>
        public void OnEvtCertificationReward(object[] arr)
        {
            Certificate.inst.isCertification = true;
            EventCenter.Trigger("certification_close");
        }

        public void OnEvtBindPhoneReward(object[] arr)
        {
            Certificate.inst.isBindPhone = true;
            EventCenter.Trigger("certification_close");
        }

        /// <summary>
        /// Called each second while the SMS cooldown runs. Values above 1 are decremented and
        /// shown; at 1, the next tick sets 0, un-greys the button, restores its label and stops
        /// itself. After a send, the label therefore runs from 60 down to 1 before the button
        /// returns.
        /// </summary>
        void CountCode()
        {
            if(countDownTime > 1)
            {
                countDownTime--;
                btnText.text = countDownTime + "秒";
            }
            else
            {
                countDownTime = 0;
                Utils.SetNormal(btnCode.GetComponent<Image>());
                Utils.SetNormal(btnText);
                btnText.text = "发送验证码";
                CancelInvoke("CountCode");
                isBtnClick = false;
            }
        }

        /// <summary>
        /// The cooldown starts inside the callback handed to the SDK, not here, so the button greys
        /// out only when the SDK invokes that callback.
        /// </summary>
        public void OnSendVcodeBtn()
        {
            if(isBtnClick) {
                return;
            }

            if(Utils.CheckPhoneNumberFormat(phoneStr))
            {
                Framework4Unity.Instance.sdkInterface.getV5LoginVerifyCode(phoneStr, () => {
                    Utils.SetGray(btnCode.GetComponent<Image>());
                    Utils.SetGray(btnText);
                    isBtnClick = true;
                    countDownTime = 60;
                    btnText.text = countDownTime + "秒";
                    InvokeRepeating("CountCode", 0f, 1f);
                });
            }
            else
            {
                MessageTip.Inst.Show("手机号填写错误", 2f);
            }

        }

        /// <summary>
        /// Phone-binding submit with the same checks as the verified branch of OnBtnReward, but bad
        /// input only shows the error and clears nothing.
        /// </summary>
        public void OnSendBindPhone()
        {
            if (Utils.CheckPhoneNumberFormat(phoneStr) && Utils.CheckVerificationCodeFormat(codeStr))
            {
                Framework4Unity.Instance.sdkInterface.binbSnid(phoneStr, codeStr, Me.userId.ToString());
            } else
            {
                MessageTip.Inst.Show("手机号验证码错误", 2f);
            }

        }

        /// <summary>
        /// End tick and remaining whole seconds of the unverified countdown started in
        /// ShowCertification.
        /// </summary>
        long localEndTime;
        long localLeftTime;
        /// <summary>
        /// Each tick recomputes the whole seconds left from the end tick. Below one second it locks
        /// the window, as ShowCertification does for zero time, shows zero seconds and stops
        /// repeating.
        /// </summary>
        void CountDown()
        {
            localLeftTime = (localEndTime - Utils.Tick) / 1000;

            if (localLeftTime >= 1)
            {
                SetLeftTime(localLeftTime);
            }
            else
            {
                btnClose.gameObject.SetActive(false);
                BackKey.DelBackKey(CloseWindow);
                textLeftTime.text = "0秒";
                CancelInvoke("CountDown");
            }
        }

        /// <summary>
        /// Formats seconds as hours with an hour suffix, then mm:ss, dropping the hour part when it
        /// is zero unless showHourForever is set. For example, 3725 gives 01时02:05 and 125 gives
        /// 02:05. Above 86400 seconds only the day count followed by a colon is shown.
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

            // Keeps the remainder within one day for the hour, minute and second fields.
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
                // With under an hour left, seconds / 60 is already below 60, so no modulo is
                // needed.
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
                textLeftTime.text = text_day + ":";
            }
            else
            {
                textLeftTime.text = text_hour + text_min + ":" + text_sec;
            }
        }
    }
}
