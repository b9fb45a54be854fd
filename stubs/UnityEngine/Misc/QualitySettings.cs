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
        public static void IncreaseLevel() { SetQualityLevel(level + 1); }
        public static void DecreaseLevel() { SetQualityLevel(level - 1); }
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static int pixelLightCount { get; set; } = 1;
        public static int masterTextureLimit { get; set; }
        public static float lodBias { get; set; } = 1f;
        public static int maximumLODLevel { get; set; }
        public static float shadowDistance { get; set; } = 20f;
        public static bool realtimeReflectionProbes { get; set; }
        public static bool softParticles { get; set; }
        public static int maxQueuedFrames { get; set; } = 2;
    }

    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";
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
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static OperatingSystemFamily operatingSystemFamily
        {
            get { return OperatingSystem.IsLinux() ? OperatingSystemFamily.Linux : OperatingSystem.IsWindows() ? OperatingSystemFamily.Windows : OperatingSystem.IsMacOS() ? OperatingSystemFamily.MacOSX : OperatingSystemFamily.Other; }
        }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int processorFrequency { get { return 0; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static int graphicsMemorySize { get { return 0; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return ""; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
        public static int graphicsShaderLevel { get { return 50; } }
        public static int maxTextureSize { get { return 16384; } }
        public static float batteryLevel { get { return -1f; } }
        public static BatteryStatus batteryStatus { get { return BatteryStatus.Unknown; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsAccelerometer { get { return false; } }
        public static bool supportsVibration { get { return false; } }
        public static bool supportsLocationService { get { return false; } }
        public static bool supportsInstancing { get { return true; } }
    }
}
