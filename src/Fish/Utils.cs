using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Fish
{
    /// <summary>
    /// Shared helpers: time, URLs and request signing.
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
    }
}
