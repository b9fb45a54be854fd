// Stand-in for UnityEngine.QualitySettings and SystemInfo (Unity engine): settings are kept; the
// device is described as this machine (memory, processors) with a stable device id.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
    public enum BatteryStatus { Unknown = 0, Charging = 1, Discharging = 2, NotCharging = 3, Full = 4 }
    public enum OperatingSystemFamily { Other = 0, MacOSX = 1, Windows = 2, Linux = 3 }

    public static class QualitySettings
    {
        static int level = 2;
        public static string[] names { get; } = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Math.Clamp(index, 0, names.Length - 1); }
        public static int masterTextureLimit { get; set; }
    }

    public static class SystemInfo
    {
        static string deviceId;

        /// <summary>A stable id for this machine (a hash of its name), like Unity's per-device id.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes("Fish:" + Environment.MachineName));
                    var sb = new StringBuilder();
                    foreach (byte b in hash) sb.Append(b.ToString("x2"));
                    deviceId = sb.ToString();
                }
                return deviceId;
            }
        }
        public static OperatingSystemFamily operatingSystemFamily
        {
            get { return OperatingSystem.IsLinux() ? OperatingSystemFamily.Linux : OperatingSystem.IsWindows() ? OperatingSystemFamily.Windows : OperatingSystem.IsMacOS() ? OperatingSystemFamily.MacOSX : OperatingSystemFamily.Other; }
        }
    }
}
