/*
 * Turns certification events into UI. It loads the Certification window on certification_open and
 * destroys it on certification_close, loads the limit tip popup on certification_tip, and applies
 * the SDK's identity-check result to global state. The open window is held in certView, so this
 * path keeps at most one window at a time. Listeners exist only between OnEnable and OnDisable, so
 * events raised while the view is disabled are not handled.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class CertificationView : MonoBehaviour
    {
        Certification certView;

        void OnEnable()
        {
            EventCenter.Listen("certification_tip", OnEvtCertificationTip);
            EventCenter.Listen("check_useridentify_success", OnSDKCheckUserIdentifySucess);       
            EventCenter.Listen("certification_open", OnEvtOpenCertification);
            EventCenter.Listen("certification_close", OnEvtCloseCertification);
        }

        void OnDisable()
        {
            EventCenter.Ignore("certification_tip", OnEvtCertificationTip);
            EventCenter.Ignore("check_useridentify_success", OnSDKCheckUserIdentifySucess);
            EventCenter.Ignore("certification_open", OnEvtOpenCertification);
            EventCenter.Ignore("certification_close", OnEvtCloseCertification);
        }

        void OnSDKCheckUserIdentifySucess(params object[] args)
        {
            // args[0] must be the JObject payload; the cast throws for anything else.
            MsgCheckIdentify msg = new MsgCheckIdentify((JObject)args[0]);
            Global.verified = msg.verified;
            Me.authenAge = msg.age;
            // Login limit codes 30004 and 30005 both show the adult notice; a null result from
            // Load is checked here.
            if (msg.login_limited_code == 30004 || msg.login_limited_code == 30005)
            {
                CertificationTip tip = UIPopup.Load<CertificationTip>("ui_certification", "auth_limit_tip1");
                if (tip != null)
                {
                    tip.ShowAdultLimit();
                }
            }
            Global.verified = msg.verified;
            // nextCheckTime arrives as a delay; it is stored both as an absolute time on the
            // Time.time clock and as the interval.
            Global.nextCheckTime = (int)Time.time + msg.nextCheckTime;
            Global.checkInterval = msg.nextCheckTime;
            Me.authenLimit = msg.charge_limited_code;
            // Certificate receives the remaining time, the verified flag and the login limit code
            // after the globals above are set.
            Certificate.inst.SetCertificationData(msg.remaining_time, msg.verified, msg.login_limited_code);
        }

        public void OnEvtCertificationTip(object[] arr)
        {
            // Codes 1, 2 and 3 pick the login, recharge and adult notices; any other code does
            // nothing.
            switch ((int)arr[0])
            {
                case 1:
                    UIPopup.Load<CertificationTip>("ui_certification", "auth_limit_tip1").ShowLoginLimit();
                    break;
                case 2:
                    UIPopup.Load<CertificationTip>("ui_certification", "auth_limit_tip1").ShowRechargeLimit();
                    break;
                case 3:
                    UIPopup.Load<CertificationTip>("ui_certification", "auth_limit_tip1").ShowAdultLimit();
                    break;
            }
        }

        public void OnEvtOpenCertification(object[] arr)
        {
            // arr[0] is the step type passed on to ShowCertification.
            int type = (int)arr[0];
            // Only the "talnotia" setting uses the in-game window. Any other value hands
            // verification to the SDK's own view.
            if (Global.realNameSdk.Equals("talnotia"))
           {
                // While a window is open, further open requests are ignored, even with a different
                // type.
                if(certView == null)
                {
                    certView = UIPopup.Load<Certification>("ui_certification", "certification");
                    // If loading fails, certView stays null, so the next request tries again.
                    if(certView!=null)
                    {
                        certView.ShowCertification(type);
                    }
                }
            }
            else
            {
                Framework4Unity.Instance.sdkInterface.showSDKAuthView(Global.realNameSdk);
            }
        }

        public void OnEvtCloseCertification(object[] arr)
        {
            // Clearing the reference lets the next open request load a fresh window.
            if (certView != null)
            {
                Destroy(certView.gameObject);
                certView = null;
            }
        }

    }
}
