// Stand-in for the sign-in/payment SDK's interface (an outside SDK): not the real SDK. The device
// id is made once and kept in PlayerPrefs.
using System;
using UnityEngine;

namespace Fish
{
    public class DeviceInfo
    {
        public string uuid;
    }

    public class SDKInterface
    {
        DeviceInfo device;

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
    }
}
