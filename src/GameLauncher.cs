/*
 * Bootstraps the game's framework from one persistent MonoBehaviour. Awake stores the singleton,
 * forces editor simulation off, keeps the object alive across scene loads, sets up the developer
 * console in editor or debug builds, and starts MotionEngine with a log bridge. Start runs a
 * coroutine that creates the modules in dependency order: events, then bundle services (local or
 * PatchManager), then ResourceManager, which needs those services, then the downloader and scene
 * managers, and finally it switches to the boot scene. Update must pump MotionEngine every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MotionFramework;
using MotionFramework.Event;
using MotionFramework.Resource;
using MotionFramework.Scene;
using MotionFramework.Patch;
using MotionFramework.Console;
using Fish;

/// <summary>
/// Decryption services handed to ResourceManager: reports the FileOffset method and a fixed offset
/// of 32 for every bundle, whatever bundleInfo holds.
/// </summary>
public class GameTester : IDecryptServices
{
	EDecryptMethod IDecryptServices.DecryptType
	{
		get
		{
			return EDecryptMethod.FileOffset;
		}
	}

	byte[] IDecryptServices.GetDecryptBinary(AssetBundleInfo bundleInfo)
	{
		throw new NotImplementedException();
	}

	ulong IDecryptServices.GetDecryptOffset(AssetBundleInfo bundleInfo)
	{
		return 32;
	}
}

public class GameLauncher : MonoBehaviour
{
	public static GameLauncher Instance;

	[Tooltip("在编辑器下模拟运行")]
	public bool SimulationOnEditor = true;
	/// <summary>
	/// When true, GetServerInfo takes the local branch, GetLocalServerInfo.
	/// </summary>
	private bool LocalCDNServer = true;

	/// <summary>
	/// When true, CreateGameModules builds LocalBundleServices instead of a PatchManager.
	/// </summary>
	private bool SkipCDN = false;
	private bool IgnoreResourceVersion = false;

	void Awake()
	{
		Instance = this;
        // Overrides whatever the inspector set, so the rest of startup runs with simulation off.
        SimulationOnEditor = false;
        InitAppliaction();

		// 开发者模式下初始化调试控制台
		if (Application.isEditor || Debug.isDebugBuild)
		{
			DeveloperConsole.Initialize("Assembly-CSharp");
		}

        // 初始化底层
        MotionEngine.Initialize(this, HandleMotionFrameworkLog);
	}
	void Start()
	{
		StartCoroutine(CreateGameModules());
	}
	void Update()
	{
        // 由于需要频繁调用中断函数，该方法的调用（返回为false时）必须放置在Update方法里
        MotionEngine.Update();
	}
	void OnGUI()
	{
		if (Application.isEditor || Debug.isDebugBuild)
		{
			DeveloperConsole.Draw();
		}
	} 
	private void InitAppliaction()
	{
        Fish.Global.currentScene = "GameLauncher";
		// Keeps the launcher alive so that MotionEngine is still updated after ChangeMainScene.
		DontDestroyOnLoad(gameObject);
	}
	/// <summary>
	/// Maps framework log levels onto Unity logging; Exception is reported as an error, and any
	/// other unknown level throws.
	/// </summary>
	private void HandleMotionFrameworkLog(ELogLevel logLevel, string log)
	{
		if(logLevel == ELogLevel.Log)
			Debug.Log(log);
		else if(logLevel == ELogLevel.Warning)
			Debug.LogWarning(log);
		else if(logLevel == ELogLevel.Error)
			Debug.LogError(log);
		else if(logLevel == ELogLevel.Exception)
			Debug.LogError(log);
		else
			throw new NotImplementedException($"{logLevel}");
	}

	IEnumerator CreateGameModules()
	{
		Debug.Log($"Application version : {Application.version}");

		// 创建事件管理器模块
		MotionEngine.CreateModule<EventManager>();

		// 创建补丁管理器模块
		IBundleServices bundleServices;
		// Either branch yields until its services finish initializing, because ResourceManager
		// below is constructed with them.
		if (SkipCDN)
		{			
			var srv = new LocalBundleServices();
			yield return srv.InitializeAsync(SimulationOnEditor);
			bundleServices = srv;
		}
		else
		{
			PatchManager.CreateParameters patchParam = new PatchManager.CreateParameters();
			patchParam.IgnoreResourceVersion = this.IgnoreResourceVersion;
			patchParam.ClearCacheWhenDirty = false;
			patchParam.ServerInfo = GetServerInfo();
			patchParam.WebPoseContent = GetPostContent();
			patchParam.GameVersionParser = new MyGameVersionParser();
			patchParam.VerifyLevel = EVerifyLevel.Low;
			patchParam.AutoDownloadDLC = new string[] { "base" };
			patchParam.AutoDownloadBuildinDLC = false;
			patchParam.MaxNumberOnLoad = 10; // 一个时间段内访问的最大本地资源


			// The module created here is the same one fetched back through GetModule after
			// initialization.
			PatchManager patchMgr = MotionEngine.CreateModule<PatchManager>(patchParam);
			yield return patchMgr.InitializeAsync();

			// 获取资源服务接口
			bundleServices = MotionEngine.GetModule<PatchManager>();
		}
		

		// 创建资源管理器模块
		var resourceCreateParam = new ResourceManager.CreateParameters
		{
			SimulationOnEditor = SimulationOnEditor,
			LocationRoot = string.Empty,
			BundleServices = bundleServices,
			DecryptServices = new GameTester(),
			AutoReleaseInterval = -1
        };      
		// Must come after bundleServices is assigned, since the parameters carry that reference.
		MotionEngine.CreateModule<ResourceManager>(resourceCreateParam); 

		// 创建下载器模块
		MotionEngine.CreateModule<PatchDownloaderMgr>();

		// 创建场景管理器模块
		MotionEngine.CreateModule<SceneManager>();
		// Last step, and it relies on SceneManager having been created just above.
		SceneManager.Instance.ChangeMainScene("Assets/Scenes/boot", true);
	}

	RemoteServerInfo GetServerInfo()
	{
		if (LocalCDNServer)
			return GetLocalServerInfo();
		return GetRemoteServerInfo();
	}

	string GetPostContent()
	{
		return "null";
	}


    class WebPost
	{
		public string AppVersion;
		public int ServerID;
		public int ChannelID;
		public string DeviceUID;
		public int TestFlag;
	}


	/// <summary>
	/// Reads a JSON object whose "result" holds the version fields; for example, gameVersion
	/// "1.2.3" and resourceVersion 5 give Version 1.2.3 and ResourceVersion 5. A missing key or
	/// malformed value throws, which is caught, logged and turned into false, while properties set
	/// before the failure keep their new values.
	/// </summary>
	class MyGameVersionParser : IGameVersionParser
	{
		public Version GameVersion { private set; get; }
		public int ResourceVersion { private set; get; }
		public bool FoundNewApp { private set; get; }
		public bool ForceInstall { private set; get; }
		public string AppURL { private set; get; }

		bool IGameVersionParser.ParseContent(string content)
		{
			try
			{
				Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(content);
				GameVersion = new Version(jo["result"]["gameVersion"].ToString());
				ResourceVersion = Convert.ToInt32(jo["result"]["resourceVersion"]);
				FoundNewApp = Convert.ToBoolean(jo["result"]["foundNewApp"]);
				ForceInstall = Convert.ToBoolean(jo["result"]["forceInstall"]);
				AppURL = jo["result"]["appURL"].ToString();
				return true;
			}
			catch (Exception)
			{
				Debug.LogError($"Parse game version content failed : " + content);
				return false;
			}
		}
	}
	class MyWebServerParam : RemoteServerInfo.IWebServerParam
	{
		string RemoteServerInfo.IWebServerParam.GetWebServerParam()
		{
			// The SortedDictionary keeps keys in sorted order, so the parameters reach
			// Utils.GetUrlParamsWithCode in a fixed order regardless of insertion order.
			string deviceUID = Framework4Unity.Instance.sdkInterface.deviceInfo.uuid;
			var dict = new SortedDictionary<string, string>();
			dict.Add("time", Utils.GetTimeStamp().ToString());
			dict.Add("appVersion", Application.version);
			dict.Add("deviceUID", deviceUID);
			dict.Add("testFlag", PlayerPrefs.GetInt("TEST_FLAG_KEY", 0).ToString());
			dict.Add("platform", Global.platform);
			dict.Add("userId", "12345");
			dict.Add("clientId", Global.clientId);
			return Utils.GetUrlParamsWithCode(dict);
		}
	}

    private RemoteServerInfo GetRemoteServerInfo()
	{
		// Each base is the CDN root followed by the version and "n", and the platform folder is
		// appended later; for example, root "a/" with version "7" gives "a/7n/android".
		string baseUrl = Fish.Global.cdnUrl1 + Fish.Global.cdnVer + "n";
		string baseUrl2 = Fish.Global.cdnUrl2 + Fish.Global.cdnVer + "n";
		string checkUrl = Utils.AdjustUrl(Fish.Global.srvUrl) + "fish3d/user/gameinfo?";

		string webPostUrl = checkUrl;

		MyWebServerParam remoteParam = new MyWebServerParam();
		// The constructor gets the Android path as its default; the per-platform entries below add
		// a primary and a secondary URL.
		RemoteServerInfo remoteServerInfo = new RemoteServerInfo(remoteParam, webPostUrl, baseUrl + "/android");
			
        
        remoteServerInfo.AddServerInfo(RuntimePlatform.Android, checkUrl, baseUrl + "/android", baseUrl2 + "/android");

        remoteServerInfo.AddServerInfo(RuntimePlatform.IPhonePlayer, checkUrl, baseUrl + "/ios", baseUrl2 + "/ios");
		return remoteServerInfo;
	}

	/// <summary>
	/// 本地服务器（服务器下载内容不需要资源服务器）
	/// </summary>
	private RemoteServerInfo GetLocalServerInfo()
	{
		string baseUrl = Fish.Global.localCdnUrl;
        string checkUrl = Utils.AdjustUrl(Fish.Global.srvUrl) + "fish3d/user/gameinfo?";

		MyWebServerParam remoteParam = new MyWebServerParam();
		// Only Android is registered, and it uses the same local URL for both the primary and the
		// secondary address.
		var remoteServerInfo = new RemoteServerInfo(remoteParam, checkUrl, baseUrl);

		// 注意：只有Android和IPhonePlayer才可以访问公网资源服务器!
		remoteServerInfo.AddServerInfo(RuntimePlatform.Android, checkUrl, baseUrl, baseUrl);
		return remoteServerInfo;
	}
}
