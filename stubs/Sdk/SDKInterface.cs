// Stand-in for the sign-in/payment SDK's interface (an outside SDK): not the real SDK. Sign-in
// works on a small account table in PlayerPrefs (SdkAccounts); every answer comes back one frame
// later through the game's own events (SdkEvents). The token it hands out is the user id string,
// which the game server stand-in takes as the user key. Payments answer unpaid (cancelled) unless
// a test itself sets payAnswer; SMS codes are not sent anywhere: the latest one is logged and
// kept in lastSmsCode. The SDK's own real-name view is SdkAuthView; a check it passes reaches the
// game server (serviceUrl), as the SDK's own service would tell it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class DeviceInfo
    {
        public string uuid;
        public string idfa;
        public string mac;
        public string phoneType;
    }

    public class SDKInterface
    {
        public enum PayAnswer { Cancelled, Paid }

        const int TrialSeconds = 3600;          // unverified accounts: one hour from creation
        const int MinorDailySeconds = 5400;     // verified minors: 1.5 hours a day
        const int CheckInterval = 300;          // seconds until the SDK checks again

        DeviceInfo device;
        int currentUserId;
        int session;
        bool exitAnswered;
        SdkAuthView authView;
        readonly Dictionary<string, string> smsCodes = new Dictionary<string, string>();
        readonly System.Random random = new System.Random();

        /// <summary>How payments are answered; only a test's own code sets it.</summary>
        public PayAnswer payAnswer { get; set; } = PayAnswer.Cancelled;

        /// <summary>Orders answered as paid, for the one that set payAnswer to deliver.</summary>
        public List<JObject> paidOrders { get; } = new List<JObject>();

        /// <summary>The last SMS code "sent" (there is no phone here).</summary>
        public string lastSmsCode { get; private set; }

        /// <summary>What WriteClipboard put on the clipboard.</summary>
        public string clipboard { get; private set; }

        public DeviceInfo deviceInfo
        {
            get
            {
                if (device == null)
                {
                    string uuid = PlayerPrefs.GetString("SDK_DEVICE_UUID", "");
                    if (uuid == "")
                    {
                        uuid = Guid.NewGuid().ToString("N");
                        PlayerPrefs.SetString("SDK_DEVICE_UUID", uuid);
                    }
                    device = new DeviceInfo { uuid = uuid };
                }
                return device;
            }
            set { device = value; }
        }

        /// <summary>
        /// The phone number of this device's SIM card (the host's --phone), or none. With one, the
        /// carrier's one-tap sign-in ("shanyan") fetches it once the game has asked for its
        /// permissions, and signs in the account of that number.
        /// </summary>
        public static string devicePhone;

        /// <summary>
        /// The game server that the SDK's service tells of a player its real-name check verified
        /// (its sdk/realname), or none: the host and the tests point it at the server stand-in.
        /// </summary>
        public static string serviceUrl;

        static readonly System.Net.Http.HttpClient service = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        bool pregetStarted;

        /// <summary>True once the one-tap sign-in has fetched the device's number.</summary>
        public bool ShanyanPregetComplete { get; private set; }

        public bool CanAppleLogin()
        {
            return false;
        }

        public bool isWXAppInstalled()
        {
            return false;
        }

        // ---- sign-in

        public void loginByType(string type)
        {
            switch (type)
            {
                case "tyGuest":
                    string key = "SDK_GUEST_" + deviceInfo.uuid;
                    int userId = PlayerPrefs.GetInt(key, 0);
                    if (userId == 0 || SdkAccounts.Get(userId) == null)
                    {
                        userId = SdkAccounts.Create("tyGuest", "", "");
                        PlayerPrefs.SetInt(key, userId);
                    }
                    LoginSuccess(userId, "");
                    break;
                case "shanyan":
                    if (string.IsNullOrEmpty(devicePhone))
                    {
                        SdkEvents.Raise("shanyan_show_failed", "no phone number on this device");
                        break;
                    }
                    int owner = SdkAccounts.FindByMobile(devicePhone);
                    LoginSuccess(owner != 0 ? owner : SdkAccounts.Create("shanyan", devicePhone, ""), "");
                    break;
                case "360":
                    showSdkLoginUI();
                    break;
                case "weixin":
                    Fail("WeChat is not installed");
                    break;
                case "apple":
                    Fail("Sign in with Apple is not available");
                    break;
                default:
                    Fail("unknown login type " + type);
                    break;
            }
        }

        public void loginByToken(string token)
        {
            int userId;
            if (int.TryParse(token, out userId) && SdkAccounts.Get(userId) != null)
                LoginSuccess(userId, "");
            else
                Fail("the saved login has expired");
        }

        public void sdkLoginWithPassword(string mobile, string password, string extra)
        {
            if (!IsMobile(mobile))
            {
                Fail("bad mobile number");
                return;
            }
            int userId = SdkAccounts.FindByMobile(mobile);
            var record = userId > 0 ? SdkAccounts.Get(userId) : null;
            if (record == null || string.IsNullOrEmpty(password) || (string)record["pwd"] != password)
            {
                Fail("wrong mobile number or password");
                return;
            }
            LoginSuccess(userId, password);
        }

        /// <summary>Logs in with an SMS code; a mobile number seen for the first time gets an account.</summary>
        public void sdkLoginWithCode(string mobile, string code)
        {
            if (!IsMobile(mobile) || !TakeCode(mobile, code))
            {
                Fail("wrong mobile number or code");
                return;
            }
            int userId = SdkAccounts.FindByMobile(mobile);
            if (userId == 0)
                userId = SdkAccounts.Create("tyAccount", mobile, "");
            LoginSuccess(userId, "");
        }

        public void getLoginVerifyCode(string mobile, Action sent)
        {
            SendCode(mobile, sent);
        }

        public void getV5LoginVerifyCode(string mobile, Action sent)
        {
            SendCode(mobile, sent);
        }

        /// <summary>Sets a new password with an SMS code, then logs in with it.</summary>
        public void sdkResetPassword(string mobile, string password, string code)
        {
            int userId = IsMobile(mobile) ? SdkAccounts.FindByMobile(mobile) : 0;
            if (userId == 0 || password == null || password.Length < 6 || password.Length > 20 || !TakeCode(mobile, code))
            {
                Fail("the password could not be reset");
                return;
            }
            SdkAccounts.Update(userId, r => r["pwd"] = password);
            LoginSuccess(userId, password);
        }

        /// <summary>Binds a mobile number to an account (guest upgrade).</summary>
        public void bindMobile(string mobile, string code, string userId, Action done)
        {
            if (BindPhone(mobile, code, userId))
                SdkEvents.Post(done);
        }

        /// <summary>Binds a mobile number for the real-name step 2.</summary>
        public void binbSnid(string mobile, string code, string userId)
        {
            if (BindPhone(mobile, code, userId))
                SdkEvents.Raise("bind_sns_id_succ", new JObject { ["mobile"] = mobile });
        }

        /// <summary>Windows 360 channel: one account per channel user id.</summary>
        public void Game360Login(JObject info)
        {
            string channelUid = (string)info["ch_uid"];
            if (string.IsNullOrEmpty(channelUid) || string.IsNullOrEmpty((string)info["token"]))
            {
                Fail("360 login without a user");
                return;
            }
            int userId = SdkAccounts.FindBy("chUid", channelUid);
            if (userId == 0)
            {
                userId = SdkAccounts.Create("360", "", "");
                SdkAccounts.Update(userId, r => r["chUid"] = channelUid);
            }
            LoginSuccess(userId, "");
        }

        /// <summary>
        /// Ends the SDK session; answered with login_out_ret. The stored login is not used by
        /// itself again (disable_auto_login) until the game saves a login type. Asked again
        /// before any sign-in (the lobby asks once to leave and once more after its own logout),
        /// the SDK takes the game back to its login scene.
        /// </summary>
        public void sdkExit(string from)
        {
            if (exitAnswered)
            {
                exitAnswered = false;
                SdkEvents.Post(() => UnityEngine.SceneManagement.SceneManager.LoadScene("login"));
                return;
            }
            currentUserId = 0;
            PlayerPrefs.SetInt("disable_auto_login", 1);
            exitAnswered = true;
            SdkEvents.Raise("login_out_ret", from);
        }

        // ---- real name and anti-addiction

        public void DoUserIdentify(string name, string idCard)
        {
            int age = Age(idCard, DateTime.Now);
            if (currentUserId == 0 || name == null || name.Trim().Length < 2 || age < 0)
            {
                Debug.Log("SDK: real-name check refused");
                return;
            }
            SdkAccounts.Update(currentUserId, r => { r["name"] = name.Trim(); r["idCard"] = idCard; });
            TellService(currentUserId, age);
            if (authView != null)
                UnityEngine.Object.Destroy(authView.gameObject);
            // The new state (verified, age, limits) first, then the answer to the form.
            SdkEvents.Raise("check_useridentify_success", IdentifyState(currentUserId));
            SdkEvents.Raise("do_useridentify_success", new JObject { ["age"] = age });
        }

        /// <summary>
        /// The SDK's own real-name view (SdkAuthView) for a signed-in player not yet verified: over
        /// the whole game, which it keeps blocked until DoUserIdentify verifies the player.
        /// </summary>
        public void showSDKAuthView(string sdk)
        {
            if (authView != null || currentUserId == 0 || (string)SdkAccounts.Get(currentUserId)["idCard"] != "")
                return;
            Note("real-name view (" + sdk + ") over the game until the player is verified");
            authView = SdkAuthView.Show(this);
        }

        // ---- payment

        public void buyCoinDirect(string productId, string productName, string count, string price, string extra, string orderId, int flag, int userId)
        {
            Pay("buyCoinDirect", productId, productName, price, orderId, userId);
        }

        public void payDiamond(string productId, string count, string productName, string price, string extra, string orderId, int flag, int userId)
        {
            Pay("payDiamond", productId, productName, price, orderId, userId);
        }

        // ---- reports, permissions and platform views: nothing to do here but note them

        public void ReportPay(string productId, int price) { Note("ReportPay " + productId + " " + price); }
        public void ReportGunUp(int gun) { Note("ReportGunUp " + gun); }
        public void ReportCertificate() { Note("ReportCertificate"); }
        public void SetRangerAppLog(int value) { Note("SetRangerAppLog " + value); }
        public void submitPushToken() { Note("submitPushToken"); }
        public void RequestStoragePerm()
        {
            Note("RequestStoragePerm granted");
            if (pregetStarted || string.IsNullOrEmpty(devicePhone))
                return;
            // The carrier answers the number lookup a moment later.
            pregetStarted = true;
            SdkEvents.After(1f, () =>
            {
                Note("one-tap sign-in fetched the device's number " + devicePhone);
                ShanyanPregetComplete = true;
                SdkEvents.Raise("shanyan_preget_complete");
            });
        }
        public void RequestATTPerm() { Note("RequestATTPerm granted"); }
        public void RatePraise() { Note("RatePraise"); }
        public void ShowElva(string flag, int vipLevel) { Note("ShowElva " + flag + " vip " + vipLevel); }

        public void WriteClipboard(string text)
        {
            clipboard = text;
        }

        /// <summary>The PC sign-in window (WindowsInterface shows the native one); there is none here.</summary>
        public virtual void showSdkLoginUI() { Fail("no PC sign-in window on this platform"); }
        public virtual void CallNativeCommand(string data) { Note("CallNativeCommand " + data); }
        public virtual void UnInitSdk() { Note("UnInitSdk"); }
        public virtual void OpenUserProtocl() { Note("OpenUserProtocl"); }
        public virtual void OpenUserPirvacy() { Note("OpenUserPirvacy"); }

        // ---- helpers

        void LoginSuccess(int userId, string password)
        {
            currentUserId = userId;
            exitAnswered = false;
            SdkAccounts.Remember(userId);
            string idCard = (string)SdkAccounts.Get(userId)["idCard"] ?? "";
            if (idCard != "")
                TellService(userId, Age(idCard, DateTime.Now));
            string token = userId.ToString();
            PlayerPrefs.SetInt("login_userId", userId);
            PlayerPrefs.SetString("login_token", token);

            var users = new JArray();
            foreach (int id in SdkAccounts.DeviceUsers())
                users.Add(new JObject { ["id"] = id, ["token"] = id.ToString() });
            var args = new JObject
            {
                ["userId"] = userId,
                ["token"] = token,
                ["jwttoken"] = token,
                ["userPwd"] = password ?? "",
                ["authorCode"] = "",
                ["mobile"] = (string)SdkAccounts.Get(userId)["mobile"] ?? "",
                ["userList"] = users,
            };
            SdkEvents.Raise("login_success_ret", args);
            SdkEvents.Raise("check_useridentify_success", IdentifyState(userId));
            ScheduleCheck(userId, ++session);
        }

        /// <summary>The SDK's service tells the game server (serviceUrl) of a verified player and its
        /// age: after the check, and at each sign-in of a verified account.</summary>
        static void TellService(int userId, int age)
        {
            if (string.IsNullOrEmpty(serviceUrl))
                return;
            try { service.GetAsync(serviceUrl + "sdk/realname?userId=" + userId + "&age=" + age).Wait(); }
            catch (Exception e) { Debug.Log("SDK: the game server did not hear of the real-name check: " + e.Message); }
        }

        /// <summary>The SDK checks the real-name state again every CheckInterval seconds of the session.</summary>
        void ScheduleCheck(int userId, int ofSession)
        {
            SdkEvents.After(CheckInterval, () =>
            {
                if (ofSession != session || currentUserId != userId)
                    return;
                SdkEvents.Raise("check_useridentify_success", IdentifyState(userId));
                ScheduleCheck(userId, ofSession);
            });
        }

        void Fail(string reason)
        {
            Debug.Log("SDK: login failed: " + reason);
            exitAnswered = false;
            SdkEvents.Raise("login_failed_ret", reason);
        }

        /// <summary>The anti-addiction state the game reads in MsgCheckIdentify.</summary>
        JObject IdentifyState(int userId)
        {
            var record = SdkAccounts.Get(userId);
            long now = SdkAccounts.Now();
            string idCard = (string)record["idCard"] ?? "";
            bool verified = idCard != "";
            int age = verified ? Age(idCard, DateTime.Now) : 0;
            long remaining = 0;
            int loginCode = 0, chargeCode = 0;
            if (!verified)
            {
                remaining = Math.Max(0, TrialSeconds - (now - (long)record["created"]));
                loginCode = remaining == 0 ? 30003 : 0;
                chargeCode = 30003;
            }
            else if (age < 18)
            {
                string today = DateTime.Now.ToString("yyyyMMdd");
                if ((string)record["playDay"] != today)
                {
                    SdkAccounts.Update(userId, r => { r["playDay"] = today; r["dayStart"] = now; });
                    record = SdkAccounts.Get(userId);
                }
                remaining = Math.Max(0, MinorDailySeconds - (now - (long)record["dayStart"]));
                loginCode = remaining == 0 ? 30004 : 0;
                chargeCode = age < 8 ? 30301 : 0;
            }
            return new JObject
            {
                ["verified"] = verified ? 1 : 0,
                ["age"] = age,
                ["remaining_time"] = remaining,
                ["login_limited_code"] = loginCode,
                ["charge_limited_code"] = chargeCode,
                ["nextCheckTime"] = CheckInterval,
            };
        }

        void SendCode(string mobile, Action sent)
        {
            if (!IsMobile(mobile))
            {
                Debug.Log("SDK: no code sent to bad mobile number '" + mobile + "'");
                return;
            }
            string code = random.Next(0, 1000000).ToString("D6");
            smsCodes[mobile] = code;
            lastSmsCode = code;
            Debug.Log("SDK: SMS code for " + mobile + ": " + code);
            SdkEvents.Post(sent);
        }

        /// <summary>A code is good once, for the number it was sent to.</summary>
        bool TakeCode(string mobile, string code)
        {
            string sent;
            if (mobile == null || !smsCodes.TryGetValue(mobile, out sent) || sent != code)
                return false;
            smsCodes.Remove(mobile);
            return true;
        }

        bool BindPhone(string mobile, string code, string userIdText)
        {
            int userId;
            if (!IsMobile(mobile) || !int.TryParse(userIdText, out userId) || SdkAccounts.Get(userId) == null)
            {
                Debug.Log("SDK: bind refused");
                return false;
            }
            int owner = SdkAccounts.FindByMobile(mobile);
            if ((owner != 0 && owner != userId) || !TakeCode(mobile, code))
            {
                Debug.Log("SDK: bind refused for " + mobile);
                return false;
            }
            SdkAccounts.Update(userId, r => r["mobile"] = mobile);
            return true;
        }

        void Pay(string method, string productId, string productName, string price, string orderId, int userId)
        {
            var order = new JObject
            {
                ["method"] = method,
                ["productId"] = productId,
                ["productName"] = productName,
                ["price"] = price,
                ["orderId"] = orderId,
                ["userId"] = userId,
            };
            if (payAnswer == PayAnswer.Paid)
            {
                Debug.Log("SDK: order " + orderId + " paid");
                paidOrders.Add(order);
            }
            else
            {
                Debug.Log("SDK: order " + orderId + " cancelled");
                SdkEvents.Raise("buy_cancel_ret", order);
            }
        }

        static bool IsMobile(string mobile)
        {
            return mobile != null && Regex.IsMatch(mobile, @"^1\d{10}$");
        }

        /// <summary>Age on a date from a 15- or 18-digit ID number; -1 when the number is not valid.</summary>
        static int Age(string idCard, DateTime today)
        {
            if (idCard == null)
                return -1;
            string birth;
            if (Regex.IsMatch(idCard, @"^\d{15}$"))
                birth = "19" + idCard.Substring(6, 6);
            else if (Regex.IsMatch(idCard, @"^\d{17}[\dXx]$") && CheckDigit(idCard) == char.ToUpperInvariant(idCard[17]))
                birth = idCard.Substring(6, 8);
            else
                return -1;
            DateTime born;
            if (!DateTime.TryParseExact(birth, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out born) || born > today)
                return -1;
            int age = today.Year - born.Year;
            if (today < born.AddYears(age))
                age--;
            return age;
        }

        static char CheckDigit(string id)
        {
            int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            int sum = 0;
            for (int i = 0; i < 17; i++)
                sum += (id[i] - '0') * weights[i];
            return "10X98765432"[sum % 11];
        }

        static void Note(string text)
        {
            Debug.Log("SDK: " + text);
        }
    }
}
