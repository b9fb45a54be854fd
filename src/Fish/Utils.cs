using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Shared helpers: time (local and server), URLs, request signing and HTTP, number and time
    /// texts, input checks, transforms and a few UI helpers (also as extension methods).
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Seconds since the Unix epoch, UTC.
        /// </summary>
        public static long GetTimeStamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Makes sure a base address ends with "/" so paths can be appended to it.
        /// </summary>
        public static string AdjustUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || url.EndsWith("/"))
                return url;
            return url + "/";
        }

        /// <summary>
        /// Builds "k1=v1&k2=v2...&code=MD5" in the dictionary's sorted key order; the code is the
        /// lowercase hex MD5 of the pairs text followed by Global.signKey.
        /// </summary>
        public static string GetUrlParamsWithCode(SortedDictionary<string, string> dict)
        {
            var sb = new StringBuilder();
            foreach (var pair in dict)
            {
                if (sb.Length > 0)
                    sb.Append('&');
                sb.Append(pair.Key).Append('=').Append(Uri.EscapeDataString(pair.Value ?? ""));
            }
            string query = sb.ToString();
            return query + "&code=" + Md5(query + Global.signKey);
        }

        static string Md5(string text)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        #region time

        /// <summary>Milliseconds of a steady local clock (for countdowns and intervals).</summary>
        public static long Tick
        {
            get { return Environment.TickCount64; }
        }

        static double serverTime;
        static long serverTimeTick;
        static bool serverTimeSet;
        static double tableStartTime;

        /// <summary>The server's clock (seconds) now, and when the table's time started.</summary>
        public static void SetServerTime(double nowServerTime, double startTime)
        {
            SetServerTime(nowServerTime);
            tableStartTime = startTime;
        }

        /// <summary>The server's clock (seconds) now.</summary>
        public static void SetServerTime(double nowServerTime)
        {
            serverTime = nowServerTime;
            serverTimeTick = Tick;
            serverTimeSet = true;
        }

        /// <summary>The server's time now in milliseconds (the local clock until the server says).</summary>
        public static long GetServerNowTime()
        {
            if (!serverTimeSet)
                return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            return (long)(serverTime * 1000) + (Tick - serverTimeTick);
        }

        /// <summary>Seconds of table time since its start, less frozenTime (time spent frozen).</summary>
        public static double GetServerTimeElapse(double frozenTime)
        {
            return GetServerNowTime() / 1000.0 - tableStartTime - frozenTime;
        }

        /// <summary>The local date and time of a timestamp in seconds.</summary>
        public static DateTime Timestamp2Date(long timestamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime;
        }

        /// <summary>The dates of a period, e.g. "2024.01.05-2024.01.12".</summary>
        public static string Timestamp2Date(long start, long end)
        {
            return Timestamp2Date(start).ToString("yyyy.MM.dd") + "-" + Timestamp2Date(end).ToString("yyyy.MM.dd");
        }

        /// <summary>A period to the minute, e.g. "1月5日 10:00-1月12日 24:00".</summary>
        public static string Timestamp2Range(long start, long end)
        {
            return RangeEnd(Timestamp2Date(start), false) + "-" + RangeEnd(Timestamp2Date(end), true);
        }

        static string RangeEnd(DateTime t, bool isEnd)
        {
            // An end at midnight is shown as 24:00 of the day before.
            if (isEnd && t.TimeOfDay == TimeSpan.Zero)
                return string.Format("{0}月{1}日 24:00", t.AddDays(-1).Month, t.AddDays(-1).Day);
            return string.Format("{0}月{1}日 {2:HH:mm}", t.Month, t.Day, t);
        }

        /// <summary>Seconds left as "hh:mm:ss" (hours past 24 are kept); 0 below zero.</summary>
        public static string FormatCountdown(long seconds)
        {
            if (seconds < 0)
                seconds = 0;
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        static Coroutine nextDay;

        /// <summary>
        /// Triggers "next_day" at the next local midnight, and every midnight after; calling it
        /// again replaces the wait.
        /// </summary>
        public static void ListenNextDay()
        {
            if (Global.inst == null)
            {
                Debug.LogError("Utils.ListenNextDay: no Global to run on");
                return;
            }
            if (nextDay != null)
                Global.inst.StopCoroutine(nextDay);
            nextDay = Global.inst.StartCoroutine(WaitNextDay());
        }

        static IEnumerator WaitNextDay()
        {
            while (true)
            {
                DateTime midnight = DateTime.Today.AddDays(1);
                while (DateTime.Now < midnight)
                    yield return null;
                EventCenter.Trigger("next_day");
            }
        }

        #endregion

        #region numbers

        /// <summary>Amounts from 10000 in 万 and from 100000000 in 亿, e.g. 123456 as "12.34万".</summary>
        public static string AbbrWan(long value)
        {
            if (Math.Abs(value) >= 100000000)
                return Abbr(value, 100000000, "亿");
            if (Math.Abs(value) >= 10000)
                return Abbr(value, 10000, "万");
            return value.ToString();
        }

        /// <summary>Amounts over 10000 in 万 (also past 亿), others as they are.</summary>
        public static string AbbrWanGreatThan10000(long value)
        {
            return Math.Abs(value) > 10000 ? Abbr(value, 10000, "万") : value.ToString();
        }

        /// <summary>value / unit with at most two decimals, cut (not rounded), and the unit's name.</summary>
        static string Abbr(long value, long unit, string name)
        {
            decimal cut = Math.Truncate((decimal)value * 100 / unit) / 100;
            return cut.ToString("0.##", CultureInfo.InvariantCulture) + name;
        }

        /// <summary>An amount in at most 8 digits (see MoneyFormat(long, int)).</summary>
        public static string MoneyFormat(long value)
        {
            return MoneyFormat(value, 8);
        }

        /// <summary>
        /// The amount as it is when it has at most maxLength digits, else in whole 万, else in
        /// 亿 (with decimals while they fit).
        /// </summary>
        public static string MoneyFormat(long value, int maxLength)
        {
            string text = value.ToString();
            if (Digits(text) <= maxLength)
                return text;
            long wan = value / 10000;
            if (Digits(wan.ToString()) <= maxLength)
                return wan + "万";
            string yi = Abbr(value, 100000000, "亿");
            return Digits(yi) <= maxLength ? yi : value / 100000000 + "亿";
        }

        static int Digits(string text)
        {
            int n = 0;
            foreach (char c in text)
            {
                if (char.IsDigit(c))
                    n++;
            }
            return n;
        }

        /// <summary>A gain with thousands separators, e.g. "1,234,567".</summary>
        public static string GetGainNumberString(long value)
        {
            return value.ToString("#,0", CultureInfo.InvariantCulture);
        }

        #endregion

        #region checks

        /// <summary>A mainland mobile number: 11 digits starting 13-19.</summary>
        public static bool CheckPhoneNumberFormat(string phone)
        {
            return phone != null && Regex.IsMatch(phone, @"^1[3-9]\d{9}$");
        }

        /// <summary>An SMS verification code: 4 to 6 digits.</summary>
        public static bool CheckVerificationCodeFormat(string code)
        {
            return code != null && Regex.IsMatch(code, @"^\d{4,6}$");
        }

        /// <summary>A first-generation ID card number: 15 digits, area code and a real yyMMdd birth date (19yy).</summary>
        public static bool CheckIDCard15(string id)
        {
            if (id == null || !Regex.IsMatch(id, @"^[1-9]\d{14}$"))
                return false;
            return IsDate("19" + id.Substring(6, 6));
        }

        /// <summary>
        /// A second-generation ID card number: 17 digits with a real yyyyMMdd birth date (not in
        /// the future), then the check character of ISO 7064 MOD 11-2 (0-9 or X).
        /// </summary>
        public static bool CheckIDCard18(string id)
        {
            if (id == null || !Regex.IsMatch(id, @"^[1-9]\d{16}[\dXx]$"))
                return false;
            if (!IsDate(id.Substring(6, 8)) || DateTime.ParseExact(id.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture) > DateTime.Today)
                return false;
            int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            int sum = 0;
            for (int i = 0; i < 17; i++)
                sum += (id[i] - '0') * weights[i];
            char check = "10X98765432"[sum % 11];
            return char.ToUpperInvariant(id[17]) == check;
        }

        static bool IsDate(string yyyyMMdd)
        {
            return DateTime.TryParseExact(yyyyMMdd, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
        }

        #endregion

        #region game

        /// <summary>The resource (view) a fish id uses: its config's resId, or the id itself.</summary>
        public static int GetFishResId(int fishId)
        {
            Config.Fish fish = Config.GetFish(fishId);
            return fish != null && fish.resId > 0 ? fish.resId : fishId;
        }

        /// <summary>The item config of a server item name ("chip", "item:13106"...).</summary>
        public static Config.Item GetItem(string name)
        {
            return Config.GetItem(Config.GetItemId(name));
        }

        /// <summary>
        /// Shows a head: an http(s) address is downloaded, any other name is a head of the
        /// "atlas_head" atlas; an empty one leaves the image as it is.
        /// </summary>
        public static void SetHeadSprite(string url, Image head)
        {
            if (string.IsNullOrEmpty(url) || head == null)
                return;
            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
            {
                head.sprite = Asset.LoadSprite("atlas_head", url);
                return;
            }
            OnMainThread(Fetch(url, 5000), result =>
            {
                if (result.code != 0 || head == null)
                    return;
                var texture = new Texture2D(2, 2);
                if (texture.LoadImage(result.bytes))
                    head.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            });
        }

        #endregion

        #region transforms

        /// <summary>Puts child under parent keeping its local position, rotation and scale.</summary>
        public static void SetParent(Transform child, Transform parent)
        {
            child.SetParent(parent, false);
        }

        /// <summary>Destroys every child of parent, at once when immediate is set.</summary>
        public static void ClearChildren(Transform parent, bool immediate)
        {
            for (int i = parent.childCount - 1; i >= 0; i--)
            {
                GameObject child = parent.GetChild(i).gameObject;
                if (immediate)
                    UnityEngine.Object.DestroyImmediate(child);
                else
                    UnityEngine.Object.Destroy(child);
            }
        }

        public static void Clamp(ref Vector2 v, Vector2 min, Vector2 max)
        {
            v.x = Mathf.Clamp(v.x, min.x, max.x);
            v.y = Mathf.Clamp(v.y, min.y, max.y);
        }

        /// <summary>Turns v about center by radians (counter-clockwise).</summary>
        public static void Rotate(ref Vector2 v, Vector2 center, float radians)
        {
            float cos = Mathf.Cos(radians), sin = Mathf.Sin(radians);
            float x = v.x - center.x, y = v.y - center.y;
            v = new Vector2(center.x + x * cos - y * sin, center.y + x * sin + y * cos);
        }

        public static void SetSizeDeltaHeight(this RectTransform rt, float height)
        {
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, height);
        }

        #endregion

        #region gray

        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Graphic, object> normalColors =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Graphic, object>();

        /// <summary>Greys an image or text out (its colour's grey level); SetNormal gives the colour back.</summary>
        public static void SetGray(this Graphic graphic)
        {
            if (graphic == null || normalColors.TryGetValue(graphic, out _))
                return;
            Color c = graphic.color;
            normalColors.Add(graphic, c);
            float gray = c.grayscale;
            graphic.color = new Color(gray, gray, gray, c.a);
        }

        public static void SetNormal(this Graphic graphic)
        {
            if (graphic == null || !normalColors.TryGetValue(graphic, out object c))
                return;
            normalColors.Remove(graphic);
            graphic.color = (Color)c;
        }

        #endregion

        #region http

        static readonly HttpClient http = new HttpClient();

        struct HttpResult
        {
            public int code;
            public int status;
            public byte[] bytes;
        }

        /// <summary>
        /// GET over HTTP; callback(0, body) on success, (-1, null) otherwise. The callback runs on
        /// the main thread (a coroutine on Global).
        /// </summary>
        public static void HttpGet(string url, int timeoutMs, Action<int, string> callback)
        {
            OnMainThread(Fetch(url, timeoutMs), r => callback(r.code == 0 ? 0 : -1, Text(r)));
        }

        /// <summary>
        /// Like HttpGet, but an error answer of the server (status 500 or more: down or in
        /// maintenance) gives -2.
        /// </summary>
        public static void HttpGet2(string url, int timeoutMs, Action<int, string> callback)
        {
            OnMainThread(Fetch(url, timeoutMs), r =>
            {
                int code = r.code == 0 ? 0 : r.status >= 500 ? -2 : -1;
                callback(code, Text(r));
            });
        }

        /// <summary>Downloads an image into the persistent data folder (under its file name) for the native share.</summary>
        public static void HttpImgPngToNative(string url)
        {
            OnMainThread(Fetch(url, 10000), r =>
            {
                if (r.code != 0)
                {
                    Debug.LogWarning("HttpImgPngToNative failed: " + url);
                    return;
                }
                string name = System.IO.Path.GetFileName(new Uri(url).AbsolutePath);
                string file = System.IO.Path.Combine(Application.persistentDataPath, name);
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllBytes(file, r.bytes);
            });
        }

        static string Text(HttpResult r)
        {
            return r.code == 0 ? Encoding.UTF8.GetString(r.bytes) : null;
        }

        static async Task<HttpResult> Fetch(string url, int timeoutMs)
        {
            try
            {
                using (var cts = new CancellationTokenSource(timeoutMs))
                using (var response = await http.GetAsync(url, cts.Token))
                {
                    byte[] bytes = await response.Content.ReadAsByteArrayAsync(cts.Token);
                    int status = (int)response.StatusCode;
                    return new HttpResult { code = response.IsSuccessStatusCode ? 0 : -1, status = status, bytes = bytes };
                }
            }
            catch (Exception)
            {
                return new HttpResult { code = -1 };
            }
        }

        static void OnMainThread<T>(Task<T> task, Action<T> done)
        {
            if (Global.inst == null)
            {
                Debug.LogError("Utils: no Global to finish the request on");
                return;
            }
            Global.inst.StartCoroutine(WaitTask(task, done));
        }

        static IEnumerator WaitTask<T>(Task<T> task, Action<T> done)
        {
            while (!task.IsCompleted)
                yield return null;
            done(task.Result);
        }

        #endregion
    }
}
