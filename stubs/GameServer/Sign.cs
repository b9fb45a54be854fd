// Part of the game server stand-in (not the real server): the MD5 signature and version checks.
using System;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    public static class Sign
    {
        /// <summary>Lowercase hex MD5 of bytes.</summary>
        public static string Md5Hex(byte[] data)
        {
            byte[] hash = MD5.HashData(data);
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>Lowercase hex MD5 of the UTF-8 of text.</summary>
        public static string Md5Hex(string text) => Md5Hex(Encoding.UTF8.GetBytes(text));

        /// <summary>The code the client appends: md5(query text before "&amp;code=" + sign key).</summary>
        public static string CodeFor(string queryWithoutCode, string signKey) =>
            Md5Hex(queryWithoutCode + signKey);

        /// <summary>
        /// Parses a version like "5.188.0"; missing build/revision count as 0, so "5.188" equals
        /// "5.188.0". Returns null when it does not parse.
        /// </summary>
        public static Version ParseVersion(string text)
        {
            if (string.IsNullOrWhiteSpace(text) || !Version.TryParse(text.Trim(), out Version v))
                return null;
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }

        /// <summary>
        /// True when version is lower than reference. A version that does not parse counts as
        /// lower; a reference that does not parse makes nothing lower.
        /// </summary>
        public static bool IsLower(string version, string reference)
        {
            Version r = ParseVersion(reference);
            if (r == null) return false;
            Version v = ParseVersion(version);
            return v == null || v < r;
        }
    }
}
