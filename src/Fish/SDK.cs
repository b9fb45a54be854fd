using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Hands out the game server's socket address. The reply is the JSON LoginUI reads,
    /// {"code":0,"ip":..,"port":..}, built from the socketIp/socketPort settings; the callback's
    /// own code is non-zero when no address is set.
    /// </summary>
    public static class SDK
    {
        public static void GetConn(Action<int, string> callback)
        {
            if (string.IsNullOrEmpty(Global.socketIp) || Global.socketPort <= 0)
            {
                UnityEngine.Debug.LogError("SDK.GetConn: socketIp/socketPort are not set");
                callback(-1, "");
                return;
            }
            var body = new JObject
            {
                ["code"] = 0,
                ["ip"] = Global.socketIp,
                ["port"] = Global.socketPort,
            };
            callback(0, body.ToString(Formatting.None));
        }
    }
}
