using System;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The boot scene's script and the game's global settings. The settings are read once from
    /// the text asset Resources/settings; every address in it points at this machine.
    /// </summary>
    public class Global : MonoBehaviour
    {
        public static Global inst;
        public static string currentScene;

        public static string srvUrl;
        public static string socketIp;
        public static int socketPort;
        public static string cdnUrl1;
        public static string cdnUrl2;
        public static string cdnVer;
        public static string localCdnUrl;
        public static string platform;
        public static string clientId;
        public static int gameId;
        public static string signKey;
        public static string displayVersion;
        public static string loginTypeAuto;
        public static string loginTypeLeft;
        public static string loginTypeRight;
        public static string realNameSdk;
        public static bool disableCSButton;
        public static string privacyVersionUrl;

        // Left by the sign-in for the session.
        public static string token;
        public static string jwttoken;
        public static string userPwd;
        public static string authorCode;
        public static JArray userList;
        public static string protocolUrl;
        public static string privacyUrl;

        // Real-name state: 1 when verified; the next check time and interval are in seconds.
        public static int verified;
        public static int nextCheckTime;
        public static int checkInterval;

        static Global()
        {
            var text = Resources.Load<TextAsset>("settings");
            if (text == null)
            {
                Debug.LogError("Global: Resources/settings is missing");
                return;
            }
            Apply(JObject.Parse(text.text));
        }

        /// <summary>Sets the settings named in the object (the host's --set gives some for one run).</summary>
        public static void Apply(JObject settings)
        {
            foreach (var prop in settings.Properties())
            {
                var field = typeof(Global).GetField(prop.Name, BindingFlags.Public | BindingFlags.Static);
                if (field != null)
                    field.SetValue(null, prop.Value.ToObject(field.FieldType));
            }
        }

        void Awake()
        {
            inst = this;
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// What the boot scene does once: registers the server message handlers, starts Lua with
        /// its bundles, reads the CDN manifest that the room and activity packs are checked
        /// against, then goes to the login scene.
        /// </summary>
        void Start()
        {
            currentScene = "boot";
            Debug.Log("boot: " + displayVersion);
            Handler.inst.Init();
            LuaUtils.InitBundle();
            gameObject.AddComponent<LuaUtils>();
            Res.SyncManifest(null);
            SceneLoading.LoadScene("login");
        }

        /// <summary>
        /// Delivers, on the main loop, the posted events and what the network received.
        /// </summary>
        void Update()
        {
            EventCenter.Dispatch();
            NetMonitor.Inst.Update();
        }
    }
}
