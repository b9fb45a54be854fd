/*
 * Connects the game to a native Windows SDK library through P/Invoke and turns its JSON callbacks
 * into stored login state and events. The WindowsInterface constructor registers a static callback
 * and initialises the SDK. Each callback string goes through CallBackFun, which parses it, lets
 * WinSdkHelper store data in the WindowSdkInfo singleton, raises an EventCenter event named after
 * cmd and then runs a follow-up step. A successful sdkLogin stores the user fields and requests a
 * token; the following sdkGetToken message adds the token and those fields to its info and passes
 * it to the SDK interface's login call.
 */
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Keys and cmd values used in callback JSON: cmd selects the handler, oprVal is the success
    /// flag, and oprInfo holds a nested JSON string.
    /// </summary>
    public class WindowsCmd
    {
        public const string OPR_VAL = "oprVal";
        public const string OPR_INFO = "oprInfo";
        public const string SDK_LOGIN = "sdkLogin";
        public const string SDK_GET_TOKEN = "sdkGetToken";
    }

    /// <summary>
    /// Lazily created holder for the fields copied from sdkLogin and for the latest token. Every
    /// field stays null until a successful message sets it.
    /// </summary>
    public class WindowSdkInfo
    {
        private static WindowSdkInfo _instance;
        private string _loginType;
        private string _loginName;
        private string _userName;
        private string _userId;
        private string _authYId;
        private string _userToken;
        public static WindowSdkInfo instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WindowSdkInfo();
                }
                return _instance;
            }
        }

        public string loginType
        {
            get { return _loginType; }
            set { _loginType = value; }
        }
        
        public string loginName
        {
            get { return _loginName; }
            set { _loginName = value; }
        }
        
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        
        public string userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        
        public string authYId
        {
            get { return _authYId; }
            set { _authYId = value; }
        }
        
        public string userToken
        {
            get { return _userToken; }
            set { _userToken = value; }
        }
    }

    public class WinSdkHelper
    {
        private static WinSdkHelper _instance;
        public static WinSdkHelper instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WinSdkHelper();
                }
                return _instance;
            }
        }

        public void parseCmd(JObject msg)
        {
            // With no cmd key, GetValue gives null and this line throws, which CallBackFun
            // catches. Unknown commands match no case and change nothing.
            string cmd = msg.GetValue("cmd").Value<string>();
            switch (cmd)
            {
                case WindowsCmd.SDK_LOGIN:
                    _parseSdkLogin(msg);
                    break;
                case WindowsCmd.SDK_GET_TOKEN:
                    _parseSdkGetToken(msg);
                    break;
            }
        }

        private void _parseSdkLogin(JObject msg)
        {
            // A false oprVal leaves every stored field unchanged.
            bool isOk = msg.GetValue(WindowsCmd.OPR_VAL).Value<bool>();
            if (!isOk)
            {
                return;
            }
            var sdkInfo = WindowSdkInfo.instance;
            // oprInfo is JSON text inside the message, so it is parsed a second time.
            var info = JObject.Parse(msg.GetValue(WindowsCmd.OPR_INFO).Value<string>());
            sdkInfo.loginType = info.GetValue("Type").Value<string>();
            sdkInfo.loginName = info.GetValue("LoginName").Value<string>();
            sdkInfo.userName = info.GetValue("UserName").Value<string>();
            sdkInfo.userToken = info.GetValue("UserToken").Value<string>();
            sdkInfo.userId = info.GetValue("UserID").Value<string>();
            sdkInfo.authYId = info.GetValue("AuthYid").Value<string>();
            Debug.Log("Token00: userId = " + sdkInfo.userId + " authYid = " + sdkInfo.authYId);
        }
        
        private void _parseSdkGetToken(JObject msg)
        {
            bool isOk = msg.GetValue(WindowsCmd.OPR_VAL).Value<bool>();
            if (!isOk)
            {
                return;
            }
            var sdkInfo = WindowSdkInfo.instance;
            var info = JObject.Parse(msg.GetValue(WindowsCmd.OPR_INFO).Value<string>());
            // Only the token is updated here. The fields added below come from an earlier sdkLogin
            // and are null if none succeeded.
            sdkInfo.userToken = info.GetValue("token").Value<string>();
            Debug.Log("Token11 : received");
            // JObject.Add throws if the received info already has this key. The exception
            // propagates to CallBackFun's catch.
            info.Add("ch_yid", sdkInfo.authYId);
            info.Add("ch_login_name", sdkInfo.loginName);
            info.Add("ch_user_name", sdkInfo.userName);
            info.Add("ch_login_type", sdkInfo.loginType);
            info.Add("ch_uid", sdkInfo.userId);
            Framework4Unity.Instance.sdkInterface.Game360Login(info);
        }
    }
    
    
    
    public class WindowsInterface : SDKInterface
    {
        public delegate void CallBack(string s);
        
        private static WindowsInterface _current;
        /// <summary>
        /// The delegate passed to SetCallBack is kept in a static field so the garbage collector
        /// does not reclaim it while native code holds the pointer.
        /// </summary>
        private static CallBack _nativeCallBack;
        
        /// <summary>
        /// The static entry point forwards to _current, so callbacks reach the most recently
        /// constructed instance.
        /// </summary>
        [AOT.MonoPInvokeCallback(typeof(CallBack))]
        private static void OnNativeCallBack(string msg)
        {
            _current.CallBackFun(msg);
        }
        
        
        [DllImport("JallaZo", EntryPoint = "GetDistance")]
        public static extern float GetDistance(float x1, float y1, float x2, float y2);
        [DllImport("JallaZo", EntryPoint = "InitSDK")]
        public static extern void InitSDK();
        [DllImport("JallaZo", EntryPoint = "unInitSDK")]
        public static extern void unInitSDK();
        [DllImport("JallaZo", EntryPoint = "showLogon")]
        public static extern void showLogon(float left, float top, float right, float bottom);
        [DllImport("JallaZo", EntryPoint = "GettokenAsync")]
        public static extern void GettokenAsync();
        [DllImport("JallaZo", EntryPoint = "GamePayEx")]
        public static extern void GamePayEx(string serverId, string authYId,string userId, string expandInfo);
        [DllImport("JallaZo", EntryPoint = "callSDKFunction")]
        public static extern void callSDKFunction(string msg);
        [DllImport("JallaZo", EntryPoint = "SetCallBack")]
        public static extern void SetCallBack(CallBack cb);
        [DllImport("JallaZo", EntryPoint = "openProtocol")]
        public static extern void openProtocol();
        [DllImport("JallaZo", EntryPoint = "openPrivacy")]
        public static extern void openPrivacy();
        
        public WindowsInterface()
        {
            // deviceInfo is inherited from SDKInterface. Both uuid and mac use Unity's device
            // unique identifier.
            deviceInfo = new DeviceInfo();
            deviceInfo.idfa = "";
            deviceInfo.uuid = SystemInfo.deviceUniqueIdentifier;
            deviceInfo.phoneType = "4";
            deviceInfo.mac = SystemInfo.deviceUniqueIdentifier;
            
            _current = this;
            _nativeCallBack = OnNativeCallBack;
            // The callback and _current are set before InitSDK, so messages sent during
            // initialisation can already be delivered.
            SetCallBack(_nativeCallBack);
            
            InitSDK();
        }
 
        
        override public void showSdkLoginUI()
        {
            int width = Screen.width; int height = Screen.height;
            int dlgWidth = 532; int dlgHeight = 420;
            // Centres a 532x420 dialog using integer division. At 1920x1080 this gives left 694
            // and top 330; right and bottom are passed as 0.
            showLogon((width - dlgWidth) / 2, (height - dlgHeight) / 2, 0, 0);
        }
        
        override public void CallNativeCommand(string data)
        {
            callSDKFunction(data);
        }
        
        /// <summary>
        /// Reached through the static P/Invoke callback so the native library can call back into
        /// managed code under AOT builds.
        /// </summary>
        public void CallBackFun(string msg)
        {
            Debug.Log("debug  CallBackFun :" + (msg == null ? 0 : msg.Length));
            try
            {
                // Any exception in this block, such as invalid JSON, a null message or a missing
                // cmd, is logged and the callback returns normally.
                var jData = JObject.Parse(msg);
                string cmd = jData.GetValue("cmd").Value<string>();
                // State is stored before the event fires, so listeners and the follow-up step see
                // the updated login data and token.
                WinSdkHelper.instance.parseCmd(jData);
                EventCenter.Trigger(cmd,jData);
                nextFunctionWhenGetSdkCmd(cmd);
                
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                return;
            }
        }

        private void nextFunctionWhenGetSdkCmd(string cmd)
        {
            Debug.Log("nextFunctionWhenGetSdkCmd come in cmd = " + cmd);
            switch (cmd)
            {
                case WindowsCmd.SDK_LOGIN:
                    //-----调用获取token接口----   
                    GettokenAsync();
                    break;
                // sdkGetToken needs no follow-up here, because WinSdkHelper has already forwarded
                // the token.
                case WindowsCmd.SDK_GET_TOKEN:
                    break;
            }
        }

        override public void UnInitSdk()
        {
            unInitSDK();
        }
        
        override public void OpenUserProtocl()
        {
            openProtocol();
        }
        
        override public void OpenUserPirvacy()
        {
            openPrivacy();
        }
    }
}
