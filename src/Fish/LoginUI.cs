/*
 * Runs the login scene. On Start it shows the version, tries an SDK login with
 * Global.loginTypeAuto and fetches the server privacy version. Once consent is recorded, it shows
 * the start view for a known user or picks a login route from the login type saved in PlayerPrefs.
 * SDK and socket results arrive as EventCenter events registered in Awake and removed in
 * OnDestroy. A successful SDK login fills Me and Global, then SDK.GetConn returns a server address
 * that OnGetConnResponse passes to NetMonitor; login_finish loads the lobby. The PlayerPrefs keys
 * last_login_type, disable_auto_login, userAgreePrivacy and privacy_version carry state between
 * runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using MotionFramework;

using System;
using System.Collections;
using System.Collections.Generic;
using Path = System.IO.Path;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text;

namespace Fish
{
    public class LoginUI : MonoBehaviour
    {
        /// <summary>
        /// 登录UI界面
        /// </summary>
        public GameObject loginView;                          // 登录按钮界面
        public GameObject startView;                          // 启动界面
        public GameObject accountPanel;                       // 账号面板
        public Text userText;                               // 登录界面上的用户标签显示
        public GameObject authenticationView;                 // 实名认证界面
        public GameObject privacytipView;                     // 隐私条款
        /// <summary>
        /// Flipped by OnPrivateCheckBoxClick; the left, right, auto and play buttons only act while
        /// it is true, otherwise they show the agreement notice.
        /// </summary>
        public bool privacyCheckBox;                          // 同意隐私条款
        public Text externalVersionText;                    // 显示外部版本
        public GameObject privacytipNormal;
        public GameObject privacytipUpdate;
        public GameObject connectingGroup;                           // 已登录，正在连接服务
        public LoginButtons loginButtons;
        /// <summary>
        /// OnAgreeBtnClick switches it on only when it is non-null.
        /// </summary>
        private Toggle privacyToggle;
        /// <summary>
        /// Set in Awake and OnDestroy; the getUserInfo callback in ShowStartView checks it so a
        /// response arriving after this component is gone changes nothing.
        /// </summary>
        private bool destroyed;
        /// <summary>
        /// Loaded from PlayerPrefs and then replaced with the server version in CheckPrivacy;
        /// OnAgreeBtnClick writes it back, so agreeing stores whatever version CheckPrivacy last
        /// fetched.
        /// </summary>
        string privacy_version;                       // 服务器上面的隐私条款版本
        /// <summary>
        /// Set once an SDK login succeeds; it stops OnShanyanPregetComplete from starting another
        /// shanyan login afterwards.
        /// </summary>
        private bool loginSuccess;

        void SaveUserInfo()
        {
        }

        /// <summary>
        /// Chooses a login route from the saved state, and the first matching branch wins. Token
        /// login needs a saved userId above 0, a non-empty token, a supported last type and auto
        /// login not disabled. Next, a tyAccount type opens the account panel, and any other saved
        /// type logs in through the SDK. After that come the Global.loginTypeAuto fallbacks, and
        /// finally the plain login view. Example: last type "weixin" with userId 0 fails the token
        /// branch, is not tyAccount, and is non-empty with disableAutoLogin 0, so
        /// loginByType("weixin") runs.
        /// </summary>
        void LoadUserInfo()
        {
            string lastLoginType = PlayerPrefs.GetString("last_login_type", "");
            int userId = PlayerPrefs.GetInt("login_userId", 0);
            string token = PlayerPrefs.GetString("login_token", "");
            int disableAutoLogin = PlayerPrefs.GetInt("disable_auto_login", 0);

            // Only these saved types are eligible for token login.
            bool isTyAccount = "tyAccount".Equals(lastLoginType) ||
                "tyAccount.vcode".Equals(lastLoginType) ||
                "tyAccount.password".Equals(lastLoginType) ||
                "tyGuest".Equals(lastLoginType) ||
                "apple".Equals(lastLoginType) || "weixin".Equals(lastLoginType) || "shanyan".Equals(lastLoginType);

            Debug.Log(string.Format("xoxo lastLoginType={0} disableAutoLogin={1}", lastLoginType, disableAutoLogin));
            // 如果存在用户信息并且是支持的登录方式，则用token自动登录
            if (userId > 0 && token != null && token.Length > 0 &&
                isTyAccount &&
                disableAutoLogin == 0)
            {
                Framework4Unity.Instance.sdkInterface.loginByToken(token);
            }
            else if (lastLoginType != null && lastLoginType.StartsWith("tyAccount"))
            {
                ShowAccountLogin();
            }
            else if (lastLoginType != null && lastLoginType.Length > 0 && disableAutoLogin == 0)
            {
                BI.Inst.ReportBi(BILoginType.QuickLoginStart);
                Framework4Unity.Instance.sdkInterface.loginByType(lastLoginType);
            }
            else if (Global.loginTypeAuto.StartsWith("tyAccount"))
            {
                ShowAccountLogin();
            }
            else if (Global.loginTypeAuto.Equals("shanyan"))
            {
                if (Framework4Unity.Instance.sdkInterface.ShanyanPregetComplete)
                {
                    BI.Inst.ReportBi(BILoginType.QuickLoginStart);
                    Framework4Unity.Instance.sdkInterface.loginByType("shanyan");
                }
                else
                {
                    ShowAccountLogin();
                }
            }
            else
            {
                // Passes whether auto login is allowed, so CheckAutoLogin only runs when
                // disable_auto_login is 0.
                ShowLoginView(disableAutoLogin == 0);
            }
        }

        /// <summary>
        /// Each Listen here has a matching Ignore with the same handler in OnDestroy; adding an
        /// event means adding both.
        /// </summary>
        void Awake()
        {
            EventCenter.Listen("socket_connect_success", OnEvtConnectSuccess);
            EventCenter.Listen("socket_connect_failed", OnEvtConnectFailed);
            EventCenter.Listen("login_finish", OnEvtLoginFinish);
            EventCenter.Listen("login_success_ret", OnSdkLoginSuccess);
            EventCenter.Listen("login_failed_ret", OnSdkLoginFailed);
            EventCenter.Listen("login_cancel_ret", OnSdkLoginCancel);
            EventCenter.Listen("check_useridentify_success", OnSDKCheckUserIdentifySucess);
            EventCenter.Listen("shanyan_show_code", OnShanyanShowCode);
            EventCenter.Listen("shanyan_show_fast", OnShanyanShowFast);
            EventCenter.Listen("shanyan_preget_complete", OnShanyanPregetComplete);
            EventCenter.Listen("shanyan_login_cancel", OnShanyanLoginCancel);
            EventCenter.Listen("shanyan_login_failed", OnShanyanLoginFailed);
            EventCenter.Listen("shanyan_show_failed", OnShanyanShowFailed);
            EventCenter.Listen("login_out_ret", OnSDKLogout);

            destroyed = false;
        }

        void OnDestroy()
        {
            EventCenter.Ignore("socket_connect_success", OnEvtConnectSuccess);
            EventCenter.Ignore("socket_connect_failed", OnEvtConnectFailed);
            EventCenter.Ignore("login_finish", OnEvtLoginFinish);
            EventCenter.Ignore("login_success_ret", OnSdkLoginSuccess);
            EventCenter.Ignore("login_failed_ret", OnSdkLoginFailed);
            EventCenter.Ignore("login_cancel_ret", OnSdkLoginCancel);
            EventCenter.Ignore("check_useridentify_success", OnSDKCheckUserIdentifySucess);
            EventCenter.Ignore("shanyan_show_code", OnShanyanShowCode);
            EventCenter.Ignore("shanyan_show_fast", OnShanyanShowFast);
            EventCenter.Ignore("shanyan_show_failed", OnShanyanShowFailed);
            EventCenter.Ignore("shanyan_preget_complete", OnShanyanPregetComplete);
            EventCenter.Ignore("shanyan_login_cancel", OnShanyanLoginCancel);
            EventCenter.Ignore("shanyan_login_failed", OnShanyanLoginFailed);
            EventCenter.Ignore("login_out_ret", OnSDKLogout);

            destroyed = true;
        }

        // Use this for initialization
        void Start()
        {
            externalVersionText.text = Global.displayVersion;

            // CheckAutoLogin runs on Start before the privacy check, which starts the consent flow.
            CheckAutoLogin();
            CheckPrivacy();
            // Expects an object named "age" in the scene and puts the login_age2 sprite from
            // atlas_login on its Image.
            GameObject ageObj = GameObject.Find("age");
            Sprite spr = Asset.LoadSprite("atlas_login", "login_age2");
            ageObj.GetComponent<Image>().sprite = spr;
        }
        /// <summary>
        /// Reads the local consent flag and the saved version, then fetches the server version and
        /// stores the service and policy URLs in Global. It shows the first-time prompt, the update
        /// prompt, or goes straight to OnAgreeBtnClick. Example: stored "3" and server "4" with
        /// consent 1 shows the update panel. A stored empty version with consent 1 counts as
        /// unchanged and proceeds as agreed.
        /// </summary>
        void CheckPrivacy()
        {
            int userAgreePrivacy = PlayerPrefs.GetInt("userAgreePrivacy", 0);
            privacy_version = PlayerPrefs.GetString("privacy_version", "");
            // The current local time is appended as t, so each request URL differs.
            string paramTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            Utils.HttpGet2(Global.privacyVersionUrl + "?t=" + paramTime, 5000, delegate (int code, string response)
            {
                if (code == 0)
                {
                    JObject json = JObject.Parse(response);
                    string privacy_version_server = (string)json["version"];
                    Global.protocolUrl = (string)json["service_url"];
                    Global.privacyUrl = (string)json["policy_url"];
                    // 之前没同意过，显示隐私政策同意窗口
                    if (userAgreePrivacy == 0)
                    {
                        // Assigned before the prompt opens, so agreeing later saves the server
                        // version.
                        privacy_version = privacy_version_server;
                        privacytipView.SetActive(true);
                        privacytipNormal.SetActive(true);
                        privacytipUpdate.SetActive(false);
                    }
                    else
                    {
                        // An empty stored version does not trigger the update prompt.
                        if (privacy_version != null && privacy_version.Length > 0 && !privacy_version.Equals(privacy_version_server))
                        {
                            // 服务器上的隐私政策版本和同意的版本不一致，弹出同意窗口
                            privacy_version = privacy_version_server;
                            privacytipView.SetActive(true);
                            privacytipNormal.SetActive(false);
                            privacytipUpdate.SetActive(true);
                        }
                        else
                        {
                            // 隐私政策版本不变，之前已经同意了，直接处理
                            privacy_version = privacy_version_server;
                            OnAgreeBtnClick();
                        }
                    }
                }
                else
                {
                    // 取不到最新的隐私政策版本，那么一律认为是第一次同意，之后再处理
                    OnAgreeBtnClick();
                }
            });
        }
        // 左侧登录按钮点击
        public void OnLeftLoginBtn()
        {
            if (privacyCheckBox)
            {
                // tyAccount opens the panel. Any other type is saved as the last login type before
                // the SDK login, which also clears disable_auto_login.
                if ("tyAccount".Equals(Global.loginTypeLeft))
                {
                    ShowAccountLogin();
                }
                else
                {
                    BI.Inst.ReportBi(BILoginType.QuickLoginStart);
                    SaveLoginType(Global.loginTypeLeft);
                    Framework4Unity.Instance.sdkInterface.loginByType(Global.loginTypeLeft);
                }
                // The buttons are hidden for five seconds and then shown again, whatever the login
                // outcome.
                StartCoroutine(HideLoginButtons());
            }
            else
            {
                MessageBox.Inst.Show("请阅读并同意《用户协议》和《隐私政策》");
            }
        }
        // 右侧登录按钮点击
        public void OnRightLoginBtn()
        {
            if (privacyCheckBox)
            {
                if ("tyAccount".Equals(Global.loginTypeRight))
                {
                    ShowAccountLogin();
                }
                else
                {
                    SaveLoginType(Global.loginTypeRight);
                    BI.Inst.ReportBi(BILoginType.QuickLoginStart);
                    Framework4Unity.Instance.sdkInterface.loginByType(Global.loginTypeRight);
                }
                StartCoroutine(HideLoginButtons());
            }
            else
            {
                MessageBox.Inst.Show("请阅读并同意《用户协议》和《隐私政策》");
            }
        }

        /// <summary>
        /// Runs as a coroutine on this component, so Unity stops it if the object is deactivated or
        /// destroyed before the five seconds pass.
        /// </summary>
        IEnumerator HideLoginButtons()
        {
            loginButtons.HideLoginButtons();
            yield return new WaitForSeconds(5f);
            loginButtons.ShowLoginButtons();
        }

        /// <summary>
        /// The connection result is handled by OnGetConnResponse.
        /// </summary>
        public void Login()
        {
            SDK.GetConn(OnGetConnResponse);
        }

        // 显示账号登录界面
        private void ShowAccountLogin()
        {
            // With no default given, a missing key reads as empty and falls into the
            // verification-code branch.
            string loginSubType = PlayerPrefs.GetString("last_login_type");
            if ("tyAccount.password".Equals(loginSubType))
            {
                // ShowPasswordLogin and ShowCodeLogin both rewrite last_login_type, so the panel
                // shown here is what the next launch restores.
                ShowPasswordLogin();
            }
            else if ("tyAccount.vcode".Equals(loginSubType))
            {
                ShowCodeLogin();
            }
            else
            {
                // 显示手机验证界面
                ShowCodeLogin();
            }
        }

        // 显示密码登录界面
        private void ShowPasswordLogin() {
            accountPanel.SetActive(true);
            SaveLoginType("tyAccount.password");
            accountPanel.GetComponent<LoginPanel>().ShowPasswordLogin();
        }

        // 显示手机验证登录界面
        private void ShowShanyanView() {
            // Unlike the other panel helpers, this one does not save a login type.
            accountPanel.SetActive(true);
            accountPanel.GetComponent<LoginPanel>().ShowShanyanView();
        }

        // 显示手机验证登录界面
        private void ShowCodeLogin()
        {
            accountPanel.SetActive(true);
            SaveLoginType("tyAccount.vcode");
            accountPanel.GetComponent<LoginPanel>().OnVcodeBtnClick();
        }

        // 自动登录按钮点击
        public void OnAutoLoginBtn()
        {
            // Same flow as the left and right buttons, using Global.loginTypeAuto.
            if (privacyCheckBox)
            {
                if ("tyAccount".Equals(Global.loginTypeAuto))
                {
                    ShowAccountLogin();
                }
                else
                {
                    BI.Inst.ReportBi(BILoginType.QuickLoginStart);
                    SaveLoginType(Global.loginTypeAuto);
                    Framework4Unity.Instance.sdkInterface.loginByType(Global.loginTypeAuto);
                }
                StartCoroutine(HideLoginButtons());
            }
            else
            {
                MessageBox.Inst.Show("请阅读并同意《用户协议》和《隐私政策》");
            }
        }
        public void OnChoiceAccount() {
            // Opens the account panel on its saved-account list.
            accountPanel.SetActive(true);
            accountPanel.GetComponent<LoginPanel>().ShowAccountList();
        }

        // 开始游戏按钮点击
        public void OnBtnPlay()
        {
            if (privacyCheckBox)
            {
                // Reports, requests the connection, and then calls OnClickPlayGame at once without
                // waiting for OnGetConnResponse.
                BI.Inst.ReportBi(BILoginType.StartGameBtn);
                SDK.GetConn(OnGetConnResponse);
                OnClickPlayGame();
            }
            else
            {
                MessageBox.Inst.Show("请阅读并同意《用户协议》和《隐私政策》");
            }
        }

        private void OnSDKLogout(object[] arr)
        {
            OnLogout();
        }

        private void OnSdkLoginSuccess(object[] arr)
        {
            // arr[0] must be a JObject with the SDK login fields.
            BI.Inst.ReportBi(BILoginType.ShowGameLogin);
            JObject args = (JObject) arr[0];
            Me.userId = (int)args["userId"];
            Global.jwttoken = (string)args["jwttoken"];
            Global.userPwd = (string)args["userPwd"];
            // TryParse leaves Me.mobile at 0 when the value is not a number.
            long.TryParse(args["mobile"].ToString(), out Me.mobile);
            Global.token = (string)args["token"];
            Global.authorCode = (string)args["authorCode"];
            JToken userList = (JToken)args["userList"];
            // Global.userList is only replaced when the SDK sends a list, so a previous list is
            // otherwise kept.
            if (userList != null) {
                Global.userList = (JArray) userList;
            }

            SceneLobby.autoPlayedState = false;
            // Blocks any later shanyan pre-fetch event from starting another login.
            loginSuccess = true;
            BI.Inst.ReportBi(BILoginType.LoginGetUserInfo);
            SDK.GetConn(OnGetConnResponse);
        }

        private IEnumerator RequestATTPerm()
        {
            // Waits one second before asking the SDK for the permission.
            yield return new WaitForSeconds(1f);
            Framework4Unity.Instance.sdkInterface.RequestATTPerm();
        }

        private void OnSdkLoginCancel(object[] arr)
        {
            // Retries through CheckAutoLogin, which logs in again with Global.loginTypeAuto when
            // it is set.
            CheckAutoLogin();
        }

        private void OnSdkLoginFailed(object[] arr)
        {
            BI.Inst.ReportBi(BILoginType.LoginFailed);
            // A failed SDK login is not retried here; the SDK is told to exit with "plugin".
            Framework4Unity.Instance.sdkInterface.sdkExit("plugin");
        }

        public void OnLogout()
        {
            // Clears the user state first, so a following OnAgreeBtnClick sees no userId.
            Me.ForceLogout();
            // When startView is null, only the forced logout happens.
            if (startView != null)
            {
                startView.SetActive(false);
                // Auto types shanyan and tyAccount go through CheckAutoLogin; any other type shows
                // the login buttons without auto login.
                if (Global.loginTypeAuto.Equals("shanyan") || Global.loginTypeAuto.Equals("tyAccount"))
                {
                    // 先自动,再闪验
                    CheckAutoLogin();
                }
                else
                {
                    ShowLoginView(false);
                }
            }
        }

        public void OnCustomerClick()
        {
            Framework4Unity.Instance.sdkInterface.ShowElva("0", Me.vipLevel);
        }

        /// <summary>
        /// 显示开始启动界面
        /// </summary>
        private void ShowStartView()
        {
            // Hides the login and account panels and shows the start view. The label is filled in
            // twice, first with placeholders here and then by the getUserInfo callback.
            loginView.SetActive(false);
            startView.SetActive(true);
            accountPanel.SetActive(false);
            // 显示昵称等级，等用户信息就绪
            userText.text = string.Format("{0} ({1}) Lv{2}", Me.userId, "", 1);

            // Keys are kept sorted, so Utils.GetUrlParamsWithCode always receives them as
            // clientId, time, token, userId.
            SortedDictionary<string, string> dict = new SortedDictionary<string, string>();
            dict.Add("clientId", Global.clientId);
            dict.Add("userId", Me.userId.ToString());
            dict.Add("time", Utils.GetTimeStamp().ToString());
            dict.Add("token", Global.token);
            string urlParams = Utils.GetUrlParamsWithCode(dict);
            Utils.HttpGet2(Utils.AdjustUrl(Global.srvUrl) + "fish3d/sales/getUserInfo?" + urlParams, 5000, delegate(int code, string response)
            {
                // 本界面已销毁
                if (destroyed) {
                    return;
                }

                if (code == 0)
                {
                    JObject json = JObject.Parse(response);
                    JObject result = (JObject)json["result"];
                    // A response counts as valid only when json.result exists and its code is 0;
                    // anything else shows a retry tip and leaves Me unchanged.
                    if (result != null && (int)result["code"] == 0)
                    {
                        Me.name = (string)result["name"];
                        Me.level = (int)result["level"];
                        Me.createTime = (string)result["createTime"];
                        Me.vipLevel = (int)result["vipLevel"];
                        if (userText.gameObject != null)
                        {
                            userText.text = string.Format("{0} ({1}) Lv{2}", Me.userId, Me.name, Me.level);
                        }

                        // ts.Days counts whole days. An account created 6 days 23 hours ago gives
                        // 6 and sets SetRangerAppLog(1); one created exactly 7 days ago does not.
                        DateTime regTime = DateTime.Parse(Me.createTime);
                        TimeSpan ts = DateTime.Now - regTime;
                        if (ts.Days < 7)
                        {
                            Debug.LogWarningFormat("create days {0}", ts.Days);
                            Framework4Unity.Instance.sdkInterface.SetRangerAppLog(1);
                        }
                    }
                    else
                    {
                        MessageTip.Inst.Show("获取用户信息失败，请稍后重试", 2f);
                        return;
                    }
                }
                else
                {
                    // Code -2 shows the maintenance message; any other non-zero code shows the
                    // network message.
                    if (code == -2)
                    {
                        MessageBox.Inst.Show("服务器正在维护中，请稍后再试");
                    }
                    else
                    {
                        MessageBox.Inst.Show("网络异常，请稍后重试");
                    }
                    return;
                }
            });

            // Starts the manifest sync alongside the user info request without waiting for it; the
            // result is ignored.
            Res.SyncManifest(delegate (bool s) {
                return;
            });
        }

        /// <summary>
        /// Hides the login buttons for five seconds in every branch. tyAccount goes straight to the
        /// password panel rather than through ShowAccountLogin. Any other non-empty auto type is
        /// saved and logged in through the SDK, and an empty type only hides the buttons.
        /// </summary>
        private void CheckAutoLogin()
        {
            Debug.Log("LoginByType auto=" + Global.loginTypeAuto);
            if ("tyAccount".Equals(Global.loginTypeAuto))
            {
                StartCoroutine(HideLoginButtons());
                ShowPasswordLogin();
            }
            else if (Global.loginTypeAuto != null && Global.loginTypeAuto.Length > 0)
            {
                StartCoroutine(HideLoginButtons());
                SaveLoginType(Global.loginTypeAuto);
                BI.Inst.ReportBi(BILoginType.QuickLoginStart);
                Framework4Unity.Instance.sdkInterface.loginByType(Global.loginTypeAuto);
            }
            else
            {
                StartCoroutine(HideLoginButtons());
            }
        }

        /// <summary>
        /// 显示登录界面
        /// </summary>
        private void ShowLoginView(bool autoLogin)
        {
            Debug.LogWarningFormat("ShowLoginView {0}", autoLogin);
            // Shows the buttons first; when autoLogin is true, CheckAutoLogin hides them again for
            // five seconds.
            loginButtons.ShowLoginButtons();
            loginView.SetActive(true);
            startView.SetActive(false);
            if (autoLogin) {
                CheckAutoLogin();
            }
        }

        private void OnGetConnResponse(int code, string json)
        {
            // A non-zero code means the request itself failed. Both dialog callbacks reload the
            // login scene, and the scene is also reloaded right after the dialog is shown.
            if (code != 0)
            {
                BI.Inst.ReportBi(BILoginType.LoginConnFailed);
                MessageBox.Inst.ShowWithDestroy(delegate () {
                    SceneLoading.LoadScene("login");
                }, "网络连接失败，请稍后重试", delegate () {
                    SceneLoading.LoadScene("login");
                });
                Debug.Log("get conn error");
                SceneLoading.LoadScene("login");
            }
            else
            {
                BI.Inst.ReportBi(BILoginType.LoginConnSucc);
                JObject body = JObject.Parse(json);
                // The body must carry code 0. The error text comes from result.Exception, and
                // error.info is only read when there is no result object. Otherwise the default
                // text is used. Example: {"code":1,"error":{"info":"x"}} shows "x".
                if (body["code"] == null || (int)body["code"] != 0)
                {
                    string errorMsg = "网络连接失败，请重新登录";
                    if (body["result"] != null)
                    {
                        JObject result = (JObject)body["result"];
                        if (result["Exception"] != null)
                        {
                            errorMsg = (string)result["Exception"];
                        }
                    }
                    else if (body["error"] != null)
                    {
                        JObject error = (JObject)body["error"];
                        if (error["info"] != null)
                        {
                            errorMsg = (string)error["info"];
                        }
                    }
                    MessageBox.Inst.ShowWithDestroy(delegate ()
                    {
                        SceneLoading.LoadScene("login");
                    }, errorMsg, delegate ()
                    {
                        // This dialog callback logs out before reloading the scene, so the next
                        // login starts from cleared user state.
                        OnLogout();
                        SceneLoading.LoadScene("login");
                    });
                }
                else
                {
                    // The server address from the response is handed to NetMonitor, and the push
                    // token is submitted after the connect call.
                    string ip = (string)body["ip"];
                    int port = (int)body["port"];
                    BI.Inst.ReportBi(BILoginType.LoginConnEnd);
                    NetMonitor.Inst.Connect(ip, port);
                    
                    Framework4Unity.Instance.sdkInterface.submitPushToken();
                }
            }
        }

        private void OnEvtConnectSuccess(object[] arr)
        {
            BI.Inst.ReportBi(BILoginType.SocketConnSucc);
        }

        private void OnEvtConnectFailed(object[] arr)
        {
            BI.Inst.ReportBi(BILoginType.SocketConnFailed);
            // A socket failure reloads the login scene.
            SceneLoading.LoadScene("login");
        }

        private void OnEvtLoginFinish(object[] arr)
        {
            BI.Inst.ReportBi(BILoginType.LoginOK);

            // Game.Release runs before the scene change. When Me.exp is 0 the lobby is loaded with
            // one argument, otherwise it is loaded with a second "lobby" argument.
            Game.Release();
            Debug.LogWarningFormat("Login finish exp={0}", Me.exp);
            if (Me.exp == 0)
            {
                SceneLoading.LoadScene("lobby");
            }
            else
            {
                SceneLoading.LoadScene("lobby", "lobby");
            }
        }

        #region 闪验相关
        void OnShanyanPregetComplete(params object[] parms)
        {
            // Acts only when consent is stored as 1 and no SDK login has succeeded yet. It then
            // hides the account panel and starts a shanyan login.
            if (PlayerPrefs.GetInt("userAgreePrivacy", 0) == 1) {
                if (!loginSuccess) {
                    BI.Inst.ReportBi(BILoginType.QuickLoginStart);
                    accountPanel.SetActive(false);
                    Framework4Unity.Instance.sdkInterface.loginByType("shanyan");
                }
            }
        }

        void OnShanyanShowCode(params object[] parms)
        {
            ShowCodeLogin();
        }

        void OnShanyanShowFast(params object[] parms)
        {
            // The fast route logs in as tyGuest and saves that type, so the next launch can use
            // token login.
            SaveLoginType("tyGuest");
            BI.Inst.ReportBi(BILoginType.QuickLoginStart);
            Framework4Unity.Instance.sdkInterface.loginByType("tyGuest");
        }

        /// <summary>
        /// Also clears disable_auto_login, so a saved type is eligible for LoadUserInfo's auto
        /// login on the next run; Save writes both keys at once.
        /// </summary>
        private void SaveLoginType(string loginType)
        {
            PlayerPrefs.SetString("last_login_type", loginType);
            PlayerPrefs.SetInt("disable_auto_login", 0);
            PlayerPrefs.Save();
        }

        void OnShanyanLoginCancel(params object[] parms)
        {
            // Same retry path as OnSdkLoginCancel.
            CheckAutoLogin();
        }

        void OnShanyanShowFailed(params object[] parms)
        {
            ShowAccountLogin();
        }

        void OnShanyanLoginFailed(params object[] parms)
        {
            ShowPasswordLogin();
        }
        #endregion

        // 不同意隐私条款
        public void OnDisagreeBtnClick()
        {
            // ExitGame is passed as the first callback, and returning to the login view without
            // auto login as the second.
            MessageBox.Inst.Show(ExitGame, () => { ShowLoginView(false); }, Config.Str("string_shifoutuichuyouxi"));
        }

        // 同意隐私条款
        public void OnAgreeBtnClick()
        {
            // Called both by the agree button and by CheckPrivacy. It records consent with the
            // current privacy_version and then continues the login. A userId above 0 shows the
            // start view; otherwise LoadUserInfo picks a route. The storage permission is
            // requested on every call.
            if (privacyToggle != null)
            {
                privacyToggle.isOn = true;
            }
            Framework4Unity.Instance.sdkInterface.RequestStoragePerm();
            PlayerPrefs.SetInt("userAgreePrivacy", 1);
            PlayerPrefs.SetString("privacy_version", privacy_version);
            PlayerPrefs.Save();
            privacytipView.SetActive(false);
            if (Me.userId > 0) {
                ShowStartView();
            } else {
                LoadUserInfo();
            }
        }
        public void ExitGame()
        {
            Application.Quit();
        }
        // 查看用户协议按下
        public void OnUserProtocolBtnClick()
        {
            UIPopup.Load("ui_login", "user_protocol");
        }

        // 查看隐私政策按下
        public void OnPrivacyBtnClick()
        {
            UIPopup.Load("ui_login", "privacy");
        }

        /// <summary>
        /// args[0] must be a JObject. nextCheckTime becomes an absolute game time: Time.time 120.7
        /// truncates to 120, and an interval of 300 gives 420. checkInterval keeps the raw
        /// interval.
        /// </summary>
        private void OnSDKCheckUserIdentifySucess(params object[] args)
        {
            MsgCheckIdentify msgCheckIdentify = new MsgCheckIdentify((JObject)args[0]);
            Global.verified = msgCheckIdentify.verified;
            Global.nextCheckTime = (int)Time.time + msgCheckIdentify.nextCheckTime;
            Global.checkInterval = msgCheckIdentify.nextCheckTime;
            Me.authenAge = msgCheckIdentify.age;
            Me.authenLimit = msgCheckIdentify.charge_limited_code;
            Certificate.inst.SetLoginCertificationData(msgCheckIdentify.remaining_time, msgCheckIdentify.verified, msgCheckIdentify.login_limited_code);
        }

        /// <summary>
        /// Static, so it can be called without a LoginUI. Codes other than 30003, 30004 and 30005
        /// fall through to the generic Config message.
        /// </summary>
        static public void ShowAuthenLimitView() {
            if (Me.authenLimit == 30003) { // 未认证
                string txt = "根据国家新闻出版署《关于防止未成年人沉迷网络游戏的通知》要求，对未完成实名认证的用户停止提供游戏服务，进行实名认证后即可正常游戏";
                Authentication p = UIPopup.Load<Authentication>("ui_login", "authentication");
                if (p != null) {
                    p.tips = txt;
                }
            } else if (Me.authenLimit == 30004 || Me.authenLimit == 30005) { // 30004 = 周 30005 月
                string txt = "您近日游戏已达上限，根据国家新闻出版署《关于防止未成年人沉迷网络游戏的通知》要求，我们将我无法继续为您提供游戏服务";
                Authentication p = UIPopup.Load<Authentication>("ui_login", "authentication");
                if (p != null) {
                    p.tips = txt;
                }
            } else {
                MessageBox.Inst.Show(Config.Str("string_fuwuqiweihudduanlkailianjie"));
            }
        }

        //点击认证年龄提示
        public void OnClickAgeTips()
        {
            UIPopup.Load("ui_login", "age_tips");
        }

        public void OnPrivateCheckBoxClick()
        {
            // Writes userAgreePrivacy straight away, which OnShanyanPregetComplete reads;
            // privacy_version is not touched here.
            privacyCheckBox = !privacyCheckBox;
            if (privacyCheckBox)
            {
                PlayerPrefs.SetInt("userAgreePrivacy", 1);
            }
            else
            {
                PlayerPrefs.SetInt("userAgreePrivacy", 0);
            }
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 点击开始游戏按钮
        /// </summary>
        public void OnClickPlayGame()
        {
            SceneLoading.LoadScene(null);
        }

        /// <summary>
        /// Parses the response the same way as OnGetConnResponse but stays in the current scene.
        /// The dialogs do nothing on close except the logout callback, and each failure hides
        /// connectingGroup.
        /// </summary>
        private void OnGetConnResponseNew(int code, string json)
        {
            if (code != 0)
            {
                BI.Inst.ReportBi(BILoginType.LoginConnFailed);
                MessageBox.Inst.ShowWithDestroy(delegate () {
                }, "网络连接失败，请稍后重试", delegate () {
                });
                Debug.LogError(string.Format("get conn error : {0}", code));
                HideConnectingTips();
            }
            else
            {
                BI.Inst.ReportBi(BILoginType.LoginConnSucc);
                JObject body = JObject.Parse(json);
                if (body["code"] == null || (int)body["code"] != 0)
                {
                    string errorMsg = "网络连接失败，请重新登录";
                    if (body["result"] != null)
                    {
                        JObject result = (JObject)body["result"];
                        if (result["Exception"] != null)
                        {
                            errorMsg = (string)result["Exception"];
                        }
                    }
                    else if (body["error"] != null)
                    {
                        JObject error = (JObject)body["error"];
                        if (error["info"] != null)
                        {
                            errorMsg = (string)error["info"];
                        }
                    }
                    MessageBox.Inst.ShowWithDestroy(delegate ()
                    {
                    }, errorMsg, delegate ()
                    {
                        OnLogout();
                    });
                    HideConnectingTips();
                }
                else
                {
                    string ip = (string)body["ip"];
                    int port = (int)body["port"];
                    BI.Inst.ReportBi(BILoginType.LoginConnEnd);
                    NetMonitor.Inst.Connect(ip, port);
                    
                    Framework4Unity.Instance.sdkInterface.submitPushToken();
                }
            }
        }

        private void OnEvtConnectSuccessNew()
        {
            BI.Inst.ReportBi(BILoginType.SocketConnSucc);
        }

        private void OnEvtConnectFailedNew()
        {
            BI.Inst.ReportBi(BILoginType.SocketConnFailed);
            HideConnectingTips();
        }

        private void HideConnectingTips()
        {
            // connectingGroup may be unassigned, so it is checked before being hidden.
            if (connectingGroup != null)
            {
                connectingGroup.SetActive(false);
            }
        }
    }
}
