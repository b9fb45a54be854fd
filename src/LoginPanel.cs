/*
 * Login screen that switches among five sub-views by activating one and deactivating the rest.
 * Every handler except OnResetPasswordBtnClick sets all five, so the last one called decides what
 * is visible. The third-party and guest buttons go to the SDK's loginByType. Closing hides the
 * panel, and cancelling also triggers "login_cancel_ret".
 */
using Fish;
using UnityEngine;

public class LoginPanel : MonoBehaviour
{
    public GameObject shanyanView;
    public GameObject accountView;
    public GameObject vcodeView;
    public GameObject choiceView;
    public GameObject resetpasswdView;

    void Start()
    {
    }

    void Update()
    {

    }

    /// <summary>
    /// Hides all five sub-views.
    /// </summary>
    public void ShowUserPrivacy()
    {
        shanyanView.SetActive(false);
        accountView.SetActive(false);
        vcodeView.SetActive(false);
        choiceView.SetActive(false);
        resetpasswdView.SetActive(false);
    }
    /// <summary>
    /// Has the same effect as OnPasswordBtnClick.
    /// </summary>
    public void ShowPasswordLogin()
    {
        shanyanView.SetActive(false);
        accountView.SetActive(true);
        vcodeView.SetActive(false);
        choiceView.SetActive(false);
        resetpasswdView.SetActive(false);
    }

    public void ShowAccountList()
    {
        shanyanView.SetActive(false);
        accountView.SetActive(false);
        vcodeView.SetActive(false);
        choiceView.SetActive(true);
        resetpasswdView.SetActive(false);
    }

    public void OnCloseBtn()
    {
        gameObject.SetActive(false);
    }

    public void OnLoginCancel()
    {
        gameObject.SetActive(false);
        // OnCloseBtn hides the panel without sending this event.
        EventCenter.Trigger("login_cancel_ret", "取消登录");
    }

    public void OnVcodeBtnClick()
    {
        shanyanView.SetActive(false);
        accountView.SetActive(false);
        vcodeView.SetActive(true);
        choiceView.SetActive(false);
        resetpasswdView.SetActive(false);
    }

    public void OnPasswordBtnClick()
    {
        shanyanView.SetActive(false);
        accountView.SetActive(true);
        vcodeView.SetActive(false);
        choiceView.SetActive(false);
        resetpasswdView.SetActive(false);
    }

    public void ShowShanyanView()
    {
        shanyanView.SetActive(true);
        accountView.SetActive(false);
        vcodeView.SetActive(false);
        choiceView.SetActive(false);
        resetpasswdView.SetActive(false);
    }

    public void OnAppleBtnClick()
    {
        // The third-party and guest handlers each report the same BI id before calling
        // loginByType.
        BI.Inst.ReportBi(120011);
        Framework4Unity.Instance.sdkInterface.loginByType("apple");
    }

    public void OnWechatBtnClick()
    {
        BI.Inst.ReportBi(120011);
        Framework4Unity.Instance.sdkInterface.loginByType("weixin");
    }

    public void OnGuestBtnClick()
    {
        BI.Inst.ReportBi(120011);
        Framework4Unity.Instance.sdkInterface.loginByType("tyGuest");
    }

    public void OnResetPasswordBtnClick()
    {
        // shanyanView is left as it is here.
        accountView.SetActive(false);
        vcodeView.SetActive(false);
        choiceView.SetActive(false);
        // The flag must be set before SetActive(true), because ResetPassword reads it in OnEnable,
        // which runs during that call.
        resetpasswdView.GetComponent<ResetPassword>().clearText();
        resetpasswdView.SetActive(true);
    }
}
