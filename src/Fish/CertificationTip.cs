/*
 * One popup prefab holding limit notices for game, login, recharge and adult play. ShowLoginLimit,
 * ShowRechargeLimit and ShowAdultLimit each activate one panel, hide the rest and set that panel's
 * close button from a Certificate flag. The handlers either just destroy the popup, reopen or
 * close the certification window, or send the player back to the login scene.
 */
using UnityEngine;
using DG.Tweening;

namespace Fish
{
    public class CertificationTip : WindowBase
    {
        public GameObject gameLimit;
        public GameObject loginLimit;
        public GameObject rechargeLimit;
        public GameObject adultLimit;
        public GameObject btnClose1;
        public GameObject btnClose2;
        public GameObject btnClose3;
        public GameObject btnClose4;

        public void ShowLoginLimit()
        {
            // Whether the player may dismiss this notice depends on Certificate.login_auth_tip.
            btnClose2.SetActive(Certificate.login_auth_tip);
            gameLimit.SetActive(false);
            loginLimit.SetActive(true);
            rechargeLimit.SetActive(false);
            adultLimit.SetActive(false);
        }

        public void ShowRechargeLimit()
        {
            btnClose3.SetActive(Certificate.recharge_auth_tip);
            gameLimit.SetActive(false);
            loginLimit.SetActive(false);
            rechargeLimit.SetActive(true);
            adultLimit.SetActive(false);
        }

        public void ShowAdultLimit()
        {
            btnClose4.SetActive(Certificate.game_adult);
            // Unregisters CloseWindow from BackKey, the same step Certification takes when its
            // window must stay open.
            BackKey.DelBackKey(CloseWindow);
            gameLimit.SetActive(false);
            loginLimit.SetActive(false);
            rechargeLimit.SetActive(false);
            adultLimit.SetActive(true);
        }

        public void OnAuthLaterBtnClick()
        {
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Leaves play entirely: closes the popup, loads the login scene and closes the network
        /// monitor.
        /// </summary>
        public void OnCloseBtn()
        {
           CloseWindow();
            SceneLoading.LoadScene("login");
            NetMonitor.Inst.Close();
        }

        /// <summary>
        /// Destroys the tip first, then asks CertificationView to open the identity step.
        /// </summary>
        public void OnAuthNowBtnClick()
        {
            Destroy(this.gameObject);
            EventCenter.Trigger("certification_open", 0);
        }

        public void OnBackAuthBtnClick()
        {
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Also raises certification_close, so an open certification window is destroyed along with
        /// the tip.
        /// </summary>
        public void OnExitGameBtnClick()
        {
            Destroy(this.gameObject);
            EventCenter.Trigger("certification_close");
        }

        /// <summary>
        /// Pop-in effect: scales from 0.2 to 1.1 over about 0.133 s, then settles to 1.0 over about
        /// 0.167 s.
        /// </summary>
        void OnShowAction(GameObject obj)
        {
            obj.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            obj.RunAction(GAction.Sequence(
           GAction.ScaleTo(0.8f * 0.16666667f, 1.1f, 1.1f, 1.0f).Ease(EaseType.QuadOut),
           GAction.ScaleTo(1.0f * 0.16666667f, 1.0f, 1.0f, 1.0f).Ease(EaseType.QuadIn)));
        }

        public void OnBtnClose1()
        {
            Destroy(this.gameObject);
        }

        public void OnBtnClose2()
        {
            Destroy(this.gameObject);
        }

        public void OnBtnClose3()
        {
            Destroy(this.gameObject);
        }

        public void OnBtnClose4()
        {
            Destroy(this.gameObject);
        }

    }
}
