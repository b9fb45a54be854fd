/*
 * Tests the login view by clicking it as a user would: privacy consent, guest, password, SMS-code,
 * one-click and stored-token logins, account switching, guest upgrade, password reset and the
 * error messages. Start launches the game with player 10001 seeded on the server and waits for the
 * privacy tip. Consent and ReachStartView bring the view to the button row or to the start view.
 * AssertInLobbyAsServerPlayer checks that the login really reached the seeded player. Tests that
 * change global login settings save them and put them back in finally.
 */
using System.Net;
using System.Net.Sockets;
using Fish;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>Login and account jobs, through the login view (ui_login/login) as a user clicks it.</summary>
    public class LoginTests
    {
        const string V = "Canvas/Popup/login/";

        /// <summary>
        /// The SDK interface of the running framework. Tests read lastSmsCode from it and check its
        /// flags.
        /// </summary>
        static SDKInterface Sdk => Framework4Unity.Instance.sdkInterface;

        /// <summary>Starts the program and waits for the login view; the server knows player 10001 as 老王, past the guide.</summary>
        static Harness Start(int level = 1)
        {
            // The logged-in user and the stored user list are cleared before the harness is built,
            // so an earlier test's sign-in does not carry over.
            Me.ForceLogout();
            Global.userList = null;
            // The level goes into the start view's label, for example Lv7 when level is 7.
            var h = new Harness(s => { var u = s.Login("10001"); u.Name = "老王"; u.Gold = 123456; u.Level = level; u.Exp = 100; });
            h.Launch();
            Assert.True(h.RunUntil(() => HostInput.Find(V + "PrivacyTip")?.activeSelf == true));
            return h;
        }

        static GameObject Find(string path) => HostInput.Find(V + path);
        /// <summary>
        /// The path is passed as the assert message, so a failed click names the element it could
        /// not press.
        /// </summary>
        static void Click(string path) => Assert.True(HostInput.Click(V + path), path);
        static void Type(string path, string text) => Assert.True(HostInput.Type(V + path, text), path);
        static string Label(string path) => Find(path).GetComponent<Text>().text;
        /// <summary>
        /// Searches the text of the whole Canvas, which includes popups such as message boxes.
        /// </summary>
        static bool Shows(string text) => HostInput.Describe("Canvas").Contains(text);

        /// <summary>Agrees to the privacy tip, waits out the 5 s the login buttons hide, ticks the box.</summary>
        static void Consent(Harness h)
        {
            Click("PrivacyTip/normal/btnAgree");
            // The test waits for the login buttons to show after agreeing, because they stay
            // hidden for the first 5 s.
            Assert.True(h.RunUntil(() => Find("LoginView/LoginButtons").activeSelf));
            Click("privacy/toggle");
        }

        static void AssertInLobbyAsServerPlayer(Harness h)
        {
            // Name and gold must equal the seeded values, so this fails if the login reached some
            // other account.
            Assert.True(h.RunUntil(() => Global.currentScene == "lobby"));
            Assert.True(h.Logged("Login finish"));
            Assert.Equal("老王", Me.name);
            Assert.Equal(123456, Me.HandlerGetGold());
        }

        /// <summary>
        /// Signs in as a guest while the game socket is down: the login scene comes back and, the
        /// consent being stored, shows the start view of the signed-in user.
        /// </summary>
        static void ReachStartView(Harness h)
        {
            // A listener on port 0 reserves a free port, and stopping it leaves nothing listening
            // there. Pointing socketPort at it makes the guest login's socket fail, and the login
            // scene returns with the start view.
            int port = Global.socketPort;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Global.socketPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Consent(h);
            Click("LoginView/LoginButtons/btnRight");
            Assert.True(h.RunUntil(() => Find("StartView")?.activeSelf == true));
            // The real port is put back once the start view is up, so a later Play can connect.
            Global.socketPort = port;
            h.Frames(2);
            // The consent was stored by the guest login, so the privacy tip stays hidden on the
            // returned view.
            Assert.False(Find("PrivacyTip").activeSelf);
        }

        static void LogOutOfTheLobby(Harness h)
        {
            // The notices are closed first so that the back button can be reached, and the confirm
            // box's OK ends the session.
            h.CloseLobbyNotices();
            Assert.True(HostInput.Click("Canvas/UI/lobby/btn_back"));
            Assert.True(HostInput.Click("Canvas/Popup/message_box/anchor/btn_ok"));
            Assert.True(h.RunUntil(() => Global.currentScene == "login" && Find("LoginView") != null));
        }

        [Fact]
        public void GuestLoginFromTheLoginButtonsReachesTheLobby()
        {
            using var h = Start();
            Consent(h);
            // The shipped settings name no auto login type: no auto button.
            Assert.False(Find("LoginView/LoginButtons/btnAuto").activeSelf);
            Click("LoginView/LoginButtons/btnRight");

            AssertInLobbyAsServerPlayer(h);
            // The successful login stores its type for the next launch.
            Assert.Equal("tyGuest", PlayerPrefs.GetString("last_login_type"));
        }

        /// <summary>
        /// Agreed to once, the privacy tip stays away when the login view comes back (after the
        /// lobby's logout, which ends the game socket) until the server's version of the terms
        /// changes.
        /// </summary>
        [Fact]
        public void StoredConsentSkipsThePrivacyTipUntilTheTermsChange()
        {
            using var h = Start();
            Consent(h);
            Click("LoginView/LoginButtons/btnRight");
            AssertInLobbyAsServerPlayer(h);
            LogOutOfTheLobby(h);
            Assert.True(h.RunUntil(() => h.Logged("ShowLoginView False")));
            Assert.False(Find("PrivacyTip").activeSelf);
            // The test waits until the server has dropped the old session before logging in again.
            Assert.True(h.RunUntil(() => { lock (h.Server.State.SyncRoot) return h.Server.State.Online.Count == 0; }));

            lock (h.Server.State.SyncRoot)
                h.Server.State.PrivacyVersion = "2";
            // The tick is done again before this login. Only the privacy tip was skipped by the
            // stored consent.
            Click("privacy/toggle");
            Click("LoginView/LoginButtons/btnRight");
            AssertInLobbyAsServerPlayer(h);
            LogOutOfTheLobby(h);
            Assert.True(h.RunUntil(() => Find("PrivacyTip/update")?.activeInHierarchy == true));
            Click("PrivacyTip/update/btnAgree");
            // Agreeing stores the new version, so the tip will not appear again for it.
            Assert.Equal("2", PlayerPrefs.GetString("privacy_version"));
        }

        [Fact]
        public void PasswordLoginReachesTheLobby()
        {
            using var h = Start();
            // An account with this mobile and password must exist in the SDK before the password
            // form can log in.
            SdkAccounts.Create("tyAccount", "13800003333", "pass123");
            Consent(h);
            Click("LoginView/LoginButtons/btnLeft");
            Click("AccountPanel/Vcode/btnPassword");
            Type("AccountPanel/Password/mobile", "13800003333");
            Type("AccountPanel/Password/password", "pass123");
            Click("AccountPanel/Password/btnLogin");

            AssertInLobbyAsServerPlayer(h);
        }

        [Fact]
        public void SmsCodeLoginMakesTheAccountAndReachesTheLobby()
        {
            using var h = Start();
            Consent(h);
            Click("LoginView/LoginButtons/btnLeft");
            Type("AccountPanel/Vcode/mobile", "13800004444");
            Click("AccountPanel/Vcode/sendBtn");
            // The countdown label confirms that the code was sent and lastSmsCode holds it.
            Assert.True(h.RunUntil(() => Label("AccountPanel/Vcode/sendDisableBtn/Text") == "59秒"));
            Type("AccountPanel/Vcode/vcode", Sdk.lastSmsCode);
            Click("AccountPanel/Vcode/btnLogin");

            AssertInLobbyAsServerPlayer(h);
            // The number's new account is the seeded server player, 10001.
            Assert.Equal(10001, SdkAccounts.FindByMobile("13800004444"));
        }

        [Fact]
        public void OneClickLoginFailsOverToTheAccountPanelWhereGuestGoesOn()
        {
            string left = Global.loginTypeLeft;
            // The left button is switched to one-click login, which fails here. The old value is
            // put back in finally.
            Global.loginTypeLeft = "shanyan";
            try
            {
                using var h = Start();
                Consent(h);
                Click("LoginView/LoginButtons/btnLeft");
                Assert.True(h.RunUntil(() => Find("AccountPanel/Vcode").activeInHierarchy));
                h.Frames(1);
                Assert.False(Find("AccountPanel/LoginTypes/apple").activeSelf);
                Assert.False(Find("AccountPanel/LoginTypes/wechat").activeSelf);
                // With apple and wechat hidden, the guest button sits alone at x 0.
                Assert.Equal(0f, Find("AccountPanel/LoginTypes/guest").GetComponent<RectTransform>().anchoredPosition.x);
                Click("AccountPanel/LoginTypes/guest");

                AssertInLobbyAsServerPlayer(h);
            }
            finally
            {
                Global.loginTypeLeft = left;
            }
        }

        [Fact]
        public void OneClickLoginSignsInTheDevicesNumberOnceThePrivacyTipIsAgreedTo()
        {
            // A device number makes one-click login possible. It is cleared in finally so other
            // tests do not see it.
            SDKInterface.devicePhone = "13800007777";
            try
            {
                using var h = Start();
                int id = SdkAccounts.Create("tyAccount", "13800007777", "");
                // No tick and no button are needed: agreeing alone starts the one-click login for
                // the device's number.
                Click("PrivacyTip/normal/btnAgree");

                AssertInLobbyAsServerPlayer(h);
                Assert.Equal(id, Me.userId);
                // The one-click SDK's pre-fetch must have finished for this login to go through.
                Assert.True(Sdk.ShanyanPregetComplete);
            }
            finally
            {
                SDKInterface.devicePhone = null;
            }
        }

        [Fact]
        public void StoredTokenLogsInAgainOnceThePrivacyTipIsAgreedTo()
        {
            using var h = Start();
            int id = SdkAccounts.Create("tyGuest", "", "");
            // A stored user id, token and type are enough for the game to log in again right after
            // consent.
            PlayerPrefs.SetInt("login_userId", id);
            PlayerPrefs.SetString("login_token", id.ToString());
            PlayerPrefs.SetString("last_login_type", "tyGuest");
            Click("PrivacyTip/normal/btnAgree");

            AssertInLobbyAsServerPlayer(h);
        }

        [Fact]
        public void StartViewShowsTheServersUserAndPlayNeedsTheTick()
        {
            using var h = Start(level: 7);
            ReachStartView(h);
            // The label comes from the server's data for the user: its id, name and level.
            Assert.True(h.RunUntil(() => Label("StartView/userText") == "10001 (老王) Lv7"));
            Assert.True(h.Logged("SDK: SetRangerAppLog 1"));

            Click("StartView/btnPlay");
            // Play with the box unticked shows the consent message and does not log in.
            Assert.True(Shows("请阅读并同意《用户协议》和《隐私政策》"));
            Assert.True(h.CloseMessageBox());
            Click("privacy/toggle");
            Click("StartView/btnPlay");
            AssertInLobbyAsServerPlayer(h);
        }

        [Fact]
        public void SwitchAccountListsTheStoredAccountsAndLogsInTheChosenOne()
        {
            using var h = Start();
            int other = SdkAccounts.Create("tyAccount", "13900000001", "pass123");
            // Remembering the second account gives the switch list two entries.
            SdkAccounts.Remember(other);
            ReachStartView(h);
            Click("StartView/otherBtn");

            // The later account is listed first, and the third slot stays hidden.
            Assert.True(h.RunUntil(() => Label("AccountPanel/Choice/item0/Text") == "10002 (渔夫10002) Lv1"
                && Label("AccountPanel/Choice/item1/Text") == "10001 (老王) Lv1"));
            Assert.False(Find("AccountPanel/Choice/item2").activeSelf);
            Click("AccountPanel/Choice/item1");
            Click("AccountPanel/Choice/btnConfirm");

            AssertInLobbyAsServerPlayer(h);
            Assert.Equal(10001, Me.userId);
        }

        [Fact]
        public void UpgradingTheGuestBindsTheMobileAfterAGoodCode()
        {
            using var h = Start();
            ReachStartView(h);
            Assert.Equal("您正在绑定用户ID: 10001", Label("StartView/AccountUpgrade/tips"));
            Type("StartView/AccountUpgrade/mobile", "13800001111");
            Click("StartView/AccountUpgrade/btnSend");
            Assert.True(h.RunUntil(() => Find("StartView/AccountUpgrade/btnSendDisable").activeSelf));
            // A wrong code shows the error message and leaves the mobile unbound.
            Type("StartView/AccountUpgrade/vcode", "12");
            Click("StartView/AccountUpgrade/btnOk");
            Assert.True(Shows("验证码输入错误"));
            Assert.True(h.CloseMessageBox());

            Type("StartView/AccountUpgrade/vcode", Sdk.lastSmsCode);
            Click("StartView/AccountUpgrade/btnOk");
            Assert.True(h.RunUntil(() => Shows("升级账号成功")));
            Assert.Equal(13800001111L, Me.mobile);
            Assert.Equal("13800001111", (string)SdkAccounts.Get(10001)["mobile"]);
            // After the upgrade the panel is removed from the view.
            Assert.Null(Find("StartView/AccountUpgrade"));
        }

        [Fact]
        public void LogoutFromTheStartViewReturnsToTheLoginButtons()
        {
            using var h = Start();
            ReachStartView(h);
            Click("StartView/btnLogout");

            // Logout clears the user id and goes back to the button row.
            Assert.Equal(0, Me.userId);
            Assert.False(Find("StartView").activeSelf);
            Assert.True(Find("LoginView").activeSelf && Find("LoginView/LoginButtons").activeSelf);
        }

        [Fact]
        public void ResetPasswordNeedsLettersAndDigitsThenSetsItAndLogsIn()
        {
            using var h = Start();
            int id = SdkAccounts.Create("tyAccount", "13800002222", "old111");
            Consent(h);
            Click("LoginView/LoginButtons/btnLeft");
            Click("AccountPanel/Vcode/btnPassword");
            Click("AccountPanel/Password/btnForget");
            Type("AccountPanel/Reset/mobile", "13800002222");
            // This password has no letters. Sending must refuse it with the rule message, and no
            // code must go out.
            Type("AccountPanel/Reset/passwd", "123456");
            Assert.True(h.CloseMessageBox());
            string before = Sdk.lastSmsCode;
            Click("AccountPanel/Reset/sendBtn");
            h.Frames(2);
            Assert.True(Shows("新密码必须包含字母和数字，6-20字符"));
            Assert.True(h.CloseMessageBox());
            // lastSmsCode is unchanged, so the refused send did not request a code.
            Assert.Equal(before, Sdk.lastSmsCode);

            Type("AccountPanel/Reset/passwd", "new222x");
            Click("AccountPanel/Reset/sendBtn");
            // The disabled button appearing shows that the code request went out with the valid
            // password.
            Assert.True(h.RunUntil(() => Find("AccountPanel/Reset/sendDisableBtn").activeSelf));
            Type("AccountPanel/Reset/vcode", Sdk.lastSmsCode);
            Click("AccountPanel/Reset/loginBtn");

            AssertInLobbyAsServerPlayer(h);
            // The SDK's account now holds the new password.
            Assert.Equal("new222x", (string)SdkAccounts.Get(id)["pwd"]);
        }

        [Fact]
        public void WrongOrMissingEntriesShowTheMessageAndStayOnLogin()
        {
            using var h = Start();
            SdkAccounts.Create("tyAccount", "13800005555", "pass123");
            Click("PrivacyTip/normal/btnAgree");
            Assert.True(h.RunUntil(() => Find("LoginView/LoginButtons").activeSelf));
            Click("LoginView/LoginButtons/btnRight");
            // A login without the tick only shows the consent message.
            Assert.True(Shows("请阅读并同意《用户协议》和《隐私政策》"));
            Assert.True(h.CloseMessageBox());

            Click("privacy/toggle");
            Click("LoginView/LoginButtons/btnLeft");
            string before = Sdk.lastSmsCode;
            Type("AccountPanel/Vcode/mobile", "2380000");
            Assert.True(h.CloseMessageBox());
            Click("AccountPanel/Vcode/sendBtn");
            Assert.True(h.CloseMessageBox());
            Click("AccountPanel/Vcode/btnLogin");
            h.Frames(2);
            Assert.True(Shows("手机号码格式不正确"));
            Assert.True(h.CloseMessageBox());
            // The malformed number sends no code, because lastSmsCode is unchanged.
            Assert.Equal(before, Sdk.lastSmsCode);

            Click("AccountPanel/Vcode/btnPassword");
            Type("AccountPanel/Password/mobile", "13800005555");
            Type("AccountPanel/Password/password", "");
            Click("AccountPanel/Password/btnLogin");
            // An empty password fails at the SDK, and the test checks that the game stays on the
            // login view with no user.
            Assert.True(h.RunUntil(() => h.Logged("SDK: login failed: wrong mobile number or password")));
            h.Frames(3);
            Assert.Equal("login", Global.currentScene);
            Assert.Equal(0, Me.userId);
            Assert.True(Find("LoginView").activeSelf);
        }

        [Fact]
        public void CodeCanBeAskedAgainOnlyAfterSixtySeconds()
        {
            using var h = Start();
            Consent(h);
            Click("LoginView/LoginButtons/btnLeft");
            Type("AccountPanel/Vcode/mobile", "13800006666");
            Click("AccountPanel/Vcode/sendBtn");
            // After 900 frames the send button must still be hidden.
            h.Frames(30 * 30);
            Assert.False(Find("AccountPanel/Vcode/sendBtn").activeSelf);
            // Up to 960 more frames are allowed for the button to come back. Its disabled twin
            // then hides and shows the default label.
            Assert.True(h.RunUntil(() => Find("AccountPanel/Vcode/sendBtn").activeSelf, 32 * 30));
            Assert.Equal("获取验证码", Label("AccountPanel/Vcode/sendDisableBtn/Text"));
            Assert.False(Find("AccountPanel/Vcode/sendDisableBtn").activeSelf);
        }

        [Fact]
        public void ExpiredStoredTokenFallsBackToTheLoginButtons()
        {
            using var h = Start();
            // A user id that the SDK does not know, so the stored login fails as expired.
            PlayerPrefs.SetInt("login_userId", 777);
            PlayerPrefs.SetString("login_token", "777");
            PlayerPrefs.SetString("last_login_type", "tyGuest");
            Click("PrivacyTip/normal/btnAgree");

            Assert.True(h.RunUntil(() => h.Logged("SDK: login failed: the saved login has expired")));
            h.Frames(3);
            Assert.Equal(0, Me.userId);
            Assert.True(Find("LoginView/LoginButtons").activeSelf);
            Assert.Equal("login", Global.currentScene);
        }

        [Fact]
        public void DisagreeingAsksToQuitAndCancelShowsTheLoginView()
        {
            using var h = Start();
            Click("PrivacyTip/normal/btnDisagree");
            Assert.True(Shows("是否退出游戏？"));
            Assert.True(h.CloseMessageBox("btn_cancel"));

            Assert.True(Find("LoginView/LoginButtons").activeSelf);
            // Cancelling the quit keeps consent unset. The protocol and age links still open their
            // popups.
            Assert.Equal(0, PlayerPrefs.GetInt("userAgreePrivacy", 0));
            Click("privacy/btnProtocol");
            Click("age");
            Assert.NotNull(HostInput.Find("Canvas/Popup/user_protocol"));
            Assert.NotNull(HostInput.Find("Canvas/Popup/age_tips"));
        }

        [Fact]
        public void WindowsSignInGoesThroughTheNativeLibrary()
        {
            var platform = Application.platform;
            string auto = Global.loginTypeAuto;
            // Switching to the Windows player selects WindowsInterface with the 360 auto login.
            // Both settings are put back in finally.
            Application.platform = RuntimePlatform.WindowsPlayer;
            Global.loginTypeAuto = "360";
            try
            {
                // The native library keeps only a pointer to the game's callback: a collection
                // before the sign-in must not take it away.
                Assert.IsType<WindowsInterface>(Sdk);
                // Forcing a collection and running the finalizers before the sign-in shows that
                // the callback the native library points to is still held.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                using var h = Start();
                AssertInLobbyAsServerPlayer(h);
                // The Windows SDK's own user id for the seeded player.
                Assert.Equal("360100001", WindowSdkInfo.instance.userId);
            }
            finally
            {
                Application.platform = platform;
                Global.loginTypeAuto = auto;
            }
        }
    }
}
