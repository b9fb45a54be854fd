/*
 * Loads game assets through two separate caches. One path resolves names through the build map and
 * prefab manifest and loads synchronously via the ResourceManager; InitAsset must run before those
 * loaders. On that path, an optional recording window collects fish and effect prefab handles and
 * releases them together in EndRecording. The other path opens raw AssetBundles from the
 * persistent download folder or from streaming assets. It keeps each bundle in the bundles
 * dictionary with a per-bundle asset cache and serves the public Load methods, Preload, Release
 * and the coroutine loaders. Prefab loads on that path first remap the bundle through the
 * prefab_bundle table and preload the atlas bundles listed in prefab_atlas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MotionFramework.Resource;
using UnityEngine;
namespace Fish{
/// <summary>
/// All members are static, so the caches, the maps and the recording flag are shared by every
/// caller for the lifetime of the process.
/// </summary>
public class Asset {
    #region 打包映射
    /// <summary>
    /// 打包名字与打包路径映射
    /// </summary>
    private static readonly BuildMap _buildMap = new BuildMap();

    /// <summary>
    /// 预制件路径映射
    /// </summary>
    private static readonly PrefabManifest _prefabManifest = new PrefabManifest();
    
    /// <summary>
    /// 图集包装
    /// </summary>
    private static readonly Dictionary<string, AtlasWrapper> _atlasWrappers = new Dictionary<string, AtlasWrapper>(1000);

    /// <summary>
    /// 加载的资源句柄
    /// </summary>
    private static readonly List<AssetOperationHandle> _cacheHandles = new List<AssetOperationHandle>(1000);

    /// <summary>
    /// 录制器是否处于工作状态
    /// </summary>
    private static bool _isRecording = false;
    
    /// <summary>
    /// 图集包装
    /// </summary>
    private class AtlasWrapper
    {
        /// <summary>
        /// Sub-assets loaded from the atlas, searched by name on each request; when this is null,
        /// every lookup returns null without a warning.
        /// </summary>
        private readonly UnityEngine.Object[] _sprites;

        public AssetOperationHandle Handle { get; private set; }
        public string AtlasName { get; private set; }

        public AtlasWrapper(AssetOperationHandle handle, string altasName, UnityEngine.Object[] sprites)
        {
            Handle = handle;
            AtlasName = altasName;
            _sprites = sprites;
        }
        /// <summary>
        /// Linear search over the sub-assets: the first object whose name matches is returned, and
        /// the as-cast gives null when that object is not a Sprite.
        /// </summary>
        public Sprite GetSprite(string spriteName)
        {
            if (_sprites == null)
                return null;

            foreach (var sprite in _sprites)
            {
                if (sprite.name == spriteName)
                    return sprite as Sprite;
            }

            // Reached only when no name matched; a match that is not a Sprite returns null without
            // this warning.
            UnityEngine.Debug.LogWarning($"Not found sprite {spriteName} in altas {AtlasName}");
            return null;
        }
    }
    #endregion

    /// <summary>
    /// Parses the build map and the prefab manifest in runtime mode and must run before any of the
    /// New loaders. Either parse throws if its config text is missing or holds a duplicate key. The
    /// maps are never cleared, so a second call throws as soon as it meets a key already stored.
    /// </summary>
    public static void InitAsset()
    {
        _buildMap.Parse(false);
        _prefabManifest.Parse();
    }

    /// <summary>
    /// Starts collecting handles from fish and effect prefab loads; calling it while already
    /// recording does nothing, so the handles gathered so far are kept.
    /// </summary>
    public static void BeginRecording()
    {
        // 开启录制功能后，加载资源时长引用计数
        if (_isRecording == false)
        {
            _isRecording = true;
            // Leftover handles are reported and then discarded without being released.
            if (_cacheHandles.Count > 0)
                Debug.LogError("Asset cache handles is not empty.");
            _cacheHandles.Clear();
        }
    }
    /// <summary>
    /// Ends the window: releases every recorded handle, empties the list, then asks the
    /// ResourceManager to unload assets no longer referenced; does nothing if recording was not on.
    /// </summary>
    public static void EndRecording()
    {
        // 如果开启了资源录制功能
        if (_isRecording)
        {
            _isRecording = false;

            // 释放所有录制的资源
            foreach (var handle in _cacheHandles)
            {
                handle.Release();
            }
            _cacheHandles.Clear();

            // 卸载资源
            ResourceManager.Instance.UnloadUnusedAssets();
        }
    }
    /// <summary>
    /// Only LoadEffectFishPrefabNew calls this, so handles from the other loaders in this class are
    /// never collected; outside a recording window the handle is simply not kept.
    /// </summary>
    private static void RecordHandle(AssetOperationHandle handle)
    {
        if (_isRecording)
        {
            _cacheHandles.Add(handle);
        }
    }
    
    #region 加载模块
    /// <summary>
    /// 加载文本（json和txt等）
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="folderName"></param>
    /// <returns></returns>
    /// 
    private static string LoadTextNew(string fileName, string folderName)
    {
        string bundlePath;
        if (_buildMap.TryGetValue(folderName, out bundlePath))
        {
            string assetPath;
            // Chooses the sub-folder from the file name: four fixed names sit at the folder root,
            // ct_ files go under ct, cj_ files under json, and anything else under tracks. For
            // example, folder path cfg with ct_wave gives cfg/ct/ct_wave, and wave01 gives
            // cfg/tracks/wave01.
            if (fileName == "fishes" || fileName == "path" || fileName == "prefab_atlas" || fileName == "prefab_bundle")
                assetPath = $"{bundlePath}/{fileName}";
            else if (fileName.StartsWith("ct_"))
                assetPath = $"{bundlePath}/ct/{fileName}";
            else if (fileName.StartsWith("cj_"))
                assetPath = $"{bundlePath}/json/{fileName}";
            else
                assetPath = $"{bundlePath}/tracks/{fileName}";
            
            // The handle is not stored, so EndRecording never releases it; the text is read from
            // the loaded TextAsset, and null is returned when nothing loaded.
            AssetOperationHandle handle = ResourceManager.Instance.LoadAssetSync<TextAsset>(assetPath);
            if (handle.AssetObject != null)
                return (handle.AssetObject as TextAsset).text;
            else
                return null;
        }
        else
        {
            UnityEngine.Debug.LogError($"Not found config folder name in build map : {folderName}");
            return null;
        }
    }

    /// <summary>
    /// 加载音频管理
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="folderName"></param>
    /// <returns></returns>
    private static AudioClip LoadAudioNew(string fileName, string folderName)
    {
        string bundlePath;
        if (_buildMap.TryGetValue(folderName, out bundlePath))
        {
            // The file name is appended as given to the mapped folder path, with none of the
            // sub-folder rules used by LoadTextNew.
            string assetPath = $"{bundlePath}/{fileName}";
            AssetOperationHandle handle = ResourceManager.Instance.LoadAssetSync<AudioClip>(assetPath);
            if (handle.AssetObject != null)
                return handle.AssetObject as AudioClip;
            else
                return null;
        }
        else
        {
            UnityEngine.Debug.LogError($"Not found audio folder name in build map : {folderName}");
            return null;
        }
    }

    /// <summary>
    /// 加载预制件
    /// </summary>
    /// <param name="bundleName">预制件所属的打包名</param>
    /// <param name="parent">预制件父类节点</param>
    /// <param name="prefabName">预制件名称</param>
    /// <returns></returns>
    private static GameObject LoadPrefabNew(Transform parent, string bundleName, string prefabName)
    {
        // The prefab name is checked first; bundleName must still be non-null, since StartsWith is
        // called on it below.
        if (string.IsNullOrEmpty(prefabName))
        {
            UnityEngine.Debug.LogWarning($"LoadPrefabNew : prefab name is null or empty. Bundle name : {bundleName}");
            return null;
        }

        // Bundle names beginning with fish or effect are resolved per prefab through the manifest,
        // and their handles can be recorded; all others go through the build-map folder path. For
        // example, fish_boss goes to LoadEffectFishPrefabNew and ui_main goes to
        // LoadGeneralPrefabNew.
        if (bundleName.StartsWith("fish") || bundleName.StartsWith("effect"))
        {
            return LoadEffectFishPrefabNew(parent, prefabName);
        }
        else
        {
            return LoadGeneralPrefabNew(parent, bundleName, prefabName);
        }
    }
    
    /// <summary>
    /// 根据打包规则加载预制件
    /// </summary>
    /// <param name="bundleName"></param>
    /// <param name="parent"></param>
    /// <param name="prefabName"></param>
    /// <returns></returns>
    private static GameObject LoadGeneralPrefabNew(Transform parent, string bundleName, string prefabName)
    {
        string bundlePath;
        if (_buildMap.TryGetValue(bundleName, out bundlePath))
        {
            // The asset path is the mapped folder plus the prefab name; folder path P and prefab
            // Shop give P/Shop.
            string assetPath = $"{bundlePath}/{prefabName}";
            AssetOperationHandle handle = ResourceManager.Instance.LoadAssetSync<GameObject>(assetPath);
            // The instance is created from the handle, and the handle itself is not kept, unlike
            // on the fish and effect path.
            GameObject obj = handle.InstantiateObject;
            if (obj != null)
            {
                // The instance is given the prefab name so that lookups by that name find it.
                obj.name = prefabName;
                if (parent != null)
                {
                    Utils.SetParent(obj.transform, parent);
                }
            }
            return obj;
        }
        else
        {
            UnityEngine.Debug.LogError($"Not found prefab bundle name in build map : {bundleName}");
            return null;
        }
    }

    /// <summary>
    /// 加载鱼或特效预制件
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="prefabName"></param>
    /// <returns></returns>
    private static GameObject LoadEffectFishPrefabNew(Transform parent, string prefabName)
    {
        string assetPath;
        // The manifest maps a prefab name straight to its full asset path, so no bundle name is
        // used on this path.
        if (!_prefabManifest.TryGetValue(prefabName, out assetPath))
        {
            UnityEngine.Debug.LogError($"Not found mapping fish or effect prefab : {prefabName}");
            return null;
        }

        var operationHandle = ResourceManager.Instance.LoadAssetSync<GameObject>(assetPath);
        // The handle is recorded before instantiation, so EndRecording releases it even when the
        // instance comes back null.
        RecordHandle(operationHandle);

        GameObject obj = operationHandle.InstantiateObject;
        if (obj != null)
        {
            obj.name = prefabName;
            if (parent != null)
            {
                Utils.SetParent(obj.transform, parent);
            }
        }
        return obj;
    }
    
    /// <summary>
    /// 加载字体（这个只加载设置文件）
    /// </summary>
    /// <param name="fontName"></param>
    /// <param name="folderName"></param>
    /// <returns></returns>
    /// 
    private static Font LoadFntNew(string fontName, string folderName)
    {
        string bundlePath;
        if (_buildMap.TryGetValue(folderName, out bundlePath))
        {
            // Only the font settings asset is loaded, at folder path plus name plus .fontsettings;
            // for example, the name score gives P/score.fontsettings.
            string assetPath = $"{bundlePath}/{fontName}.fontsettings";
            AssetOperationHandle handle = ResourceManager.Instance.LoadAssetSync<Font>(assetPath);
            if (handle.AssetObject != null)
                return handle.AssetObject as Font;
            else
                return null;
        }
        else
        {
            UnityEngine.Debug.LogError($"Not found font folder name in build map : {folderName}");
            return null;
        }
    }

    /// <summary>
    /// 加载精灵
    /// </summary>
    /// <param name="atlasName"></param>
    /// <param name="spriteName"></param>
    /// <returns></returns>
    private static Sprite LoadSpriteNew(string atlasName, string spriteName)
    {
        AtlasWrapper wrapper;
        // Each atlas is loaded once and cached as a wrapper; later calls only search its sprites.
        if (_atlasWrappers.TryGetValue(atlasName, out wrapper))
        {
            return wrapper.GetSprite(spriteName);
        }
        else
        {
            string bundlePath;
            if (_buildMap.TryGetValue(atlasName, out bundlePath))
            {
                // The mapped path of an atlas names the atlas asset itself, so it is used as the
                // asset path with no file name appended.
                string assetPath = bundlePath;
                AssetOperationHandle handle = ResourceManager.Instance.LoadSubAssetsSync<Sprite>(assetPath);
                // When the sub-assets are null nothing is cached, so the next call for this atlas
                // tries the load again.
                if (handle.AllAssets != null)
                {
                    wrapper = new AtlasWrapper(handle, atlasName, handle.AllAssets);
                    // Add cannot meet an existing key here, because this branch runs only after
                    // the lookup missed.
                    _atlasWrappers.Add(atlasName, wrapper);
                    return wrapper.GetSprite(spriteName);
                }
                else
                    return null;
            }
            else
            {
                UnityEngine.Debug.LogWarning($"Not found atlas name in build map : {atlasName}");
                return null;
            }
        }
    }

    /// <summary>
    /// 加载FMOD对象
    /// </summary>
    /// <param name="fileName">文件名称</param>
    /// <returns></returns>
    private static UnityEngine.Object LoadFmodObjectNew(string fileName)
    {
        // The folder key is fixed to audio_fmod, and the object is returned as a plain Object with
        // no type check.
        string folderName = "audio_fmod";
        string bundlePath;
        if (_buildMap.TryGetValue(folderName, out bundlePath))
        {
            string assetPath = $"{bundlePath}/{fileName}";
            AssetOperationHandle handle = ResourceManager.Instance.LoadAssetSync<UnityEngine.Object>(assetPath);
            if (handle.AssetObject != null)
                return handle.AssetObject;
            else
                return null;
        }
        else
        {
            UnityEngine.Debug.LogError($"Not found fomd folder name in build map : {folderName}");
            return null;
        }
    }
    
    
    /// <summary>
    /// 加载配置
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    private static byte[] LoadConfigByteNew(string fileName)
    {
        string folderName = "config";
        string bundlePath;
        if (_buildMap.TryGetValue(folderName, out bundlePath))
        {
            string assetPath = $"{bundlePath}/{fileName}";
            AssetOperationHandle handle = ResourceManager.Instance.LoadAssetSync<TextAsset>(assetPath);
            if (handle.AssetObject != null)
            {
                // Unlike the other New loaders, this one releases its handle on both paths once
                // the byte array has been read, so this class holds no reference to the TextAsset.
                byte[] bytes = (handle.AssetObject as TextAsset).bytes;
                handle.Release();
                return bytes;
            }
            handle.Release();
            return null;
        }
        else
        {
            UnityEngine.Debug.LogError($"Not found config folder name in build map : {folderName}");
            return null;
        }
    }
    
    /// <summary>
    /// 加载预制件
    /// </summary>
    public static void Preload(string bundleName)
    {
        // Does nothing for a bundle already in bundles, including a placeholder entry added by a
        // coroutine that is still loading it.
        if (!bundles.ContainsKey(bundleName))
        {
            // 非特殊资源则立即加载
            if (bundleName.StartsWith("atlas_"))
            {
                // If the bundle fails to load, no sprites are loaded.
                var atlasInfo = LoadAssetBundle(bundleName);
                if (atlasInfo != null)
                    LoadSprites(atlasInfo, bundleName);
            } 
            else
            {
                // Non-atlas bundles are only opened here; their assets are loaded on demand by
                // GetAsset.
                LoadAssetBundle(bundleName);
            }
        }
    }

    /// <summary>
    /// 重新加载预制件
    /// </summary>
    /// <param name="bundleName"></param>
    public static void Reload(string bundleName)
    {
        // Release returns true only if the bundle was loaded, so a bundle that was never opened is
        // not preloaded here.
        if (Release(bundleName))
        {
            UnityEngine.Debug.LogWarningFormat("Reload AssetBundle {0}", bundleName);
            Preload(bundleName);
        }

        // 针对特殊资源的处理
        if (bundleName == "config")
        {
            // Runs even when Release returned false; ReloadConfig clears the cached prefab tables
            // before calling the reloads.
            ReloadConfig();
        } 
        else if (bundleName == "lua_app")
        {
            LuaUtils.ReloadBundle();
        }
    }

    /// <summary>
    /// 释放所有预制件
    /// </summary>
    public static void ReleaseAll()
    {
        // Unload(false) frees each bundle but leaves objects already loaded from it alive; the
        // per-bundle asset caches are dropped along with the cleared dictionary.
        foreach (var item in bundles)
        {
            item.Value.assetBundle.Unload(false);
        }
        bundles.Clear();
    }
    /// <summary>
    /// 释放预制件
    /// </summary>
    /// <param name="bundleName">模块名称</param>
    public static bool Release(string bundleName)
    {
        AssetBundleInfo assetBundleInfo;
        if (bundles.TryGetValue(bundleName, out assetBundleInfo))
        {
            // The entry is removed so that the next request reopens the bundle from disk with an
            // empty asset cache.
            assetBundleInfo.assetBundle.Unload(false);
            bundles.Remove(bundleName);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// 重新加载配置
    /// </summary>
    public static void ReloadConfig()
    {
        // Clearing both tables makes LoadPrefabAtlas and GetPrefabBundleName read them again on
        // next use, since they parse only while their table is empty.
        prefabAtlas.Clear();
        prefabBundle.Clear();

        Config.Reload();
        FishType.Reload();
        Path.Reload();
        Track.Reload();
    }

    /// <summary>
    /// 加载序列帧预制件
    /// </summary>
    /// <param name="bundleName">序列帧所属的预制件名称</param>
    public static AssetBundle LoadBundle(string bundleName)
    {
        AssetBundleInfo assetBundleInfo;
        // A placeholder entry left by a coroutine that is still loading has a null assetBundle and
        // is not reloaded here, so null is returned for it.
        bundles.TryGetValue(bundleName, out assetBundleInfo);
        if (assetBundleInfo == null)
        {
            assetBundleInfo = LoadAssetBundle(bundleName);
        }
        if (assetBundleInfo == null)
        {
            return null;
        }
        return assetBundleInfo.assetBundle;
    }
    /// <summary>
    /// 加载FMOD对象
    /// </summary>
    /// <param name="fileName">文件名称</param>
    /// <returns></returns>
    public static UnityEngine.Object LoadFmodObject(string fileName)
    {
        // Uses the raw AssetBundle path: the audio_fmod bundle is opened on first use, and the
        // object is cached by file name.
        var result = GetAsset("audio_fmod", fileName);

        if (result == null)
        {
            UnityEngine.Debug.LogWarningFormat("Load Audio Failed: {0}", fileName);
            return null;
        }

        return result;
    }
    /// <summary>
    /// 加载音频
    /// </summary>
    /// <param name="fileName">文件名称</param>
    /// <param name="folderName">文件夹名称</param>
    /// <returns></returns>
    public static AudioClip LoadAudio(string fileName, string folderName = "audio")
    {
        // The bundle defaults to audio, and the direct cast expects the cached object to be an
        // AudioClip.
        var result = GetAsset(folderName, fileName);

        if (result == null)
        {
            UnityEngine.Debug.LogWarningFormat("Load Audio Failed: {0}", fileName);
            return null;
        }

        return (AudioClip)result;
    }
    /// <summary>
    /// 加载视频
    /// </summary>
    /// <param name="fileName">文件名称</param>
    /// <param name="folderName">文件夹名称</param>
    /// <returns></returns>
    public static UnityEngine.Video.VideoClip LoadVideo(string fileName, string folderName = "video")
    {
        return null;
    }
    
    /// <summary>
    /// 加载文本
    /// </summary>
    /// <param name="fileName">文件名称</param>
    /// <param name="folderName">文件夹名称</param>
    /// <returns></returns>
    public static string LoadText(string fileName, string folderName = "config")
    {
        // The folder defaults to the config bundle; the result is cast to TextAsset and its text
        // is returned.
        var result = GetAsset(folderName, fileName);

        if (result == null)
        {
            UnityEngine.Debug.LogWarningFormat("Load Text Failed: {0}", fileName);
            return null;
        }

        return ((TextAsset)result).text;
    }

    public static byte[] LoadByte(string fileName)
    {
        // Same lookup as LoadText on the config bundle, but it returns the raw bytes of the
        // TextAsset.
        var result = GetAsset("config", fileName);

        if (result == null)
        {
            UnityEngine.Debug.LogWarningFormat("Load Byte Failed: {0}", fileName);
            return null;
        }

        return ((TextAsset)result).bytes;
    }
    
    /// <summary>
    /// 加载字体
    /// </summary>
    /// <param name="fontName">字体名称</param>
    /// <param name="folderName">文件夹名称</param>
    /// <returns></returns>
    public static Font LoadFnt(string fontName, string folderName = "fnt")
    {
        var result = GetAsset(folderName, fontName);

        if (result == null)
        {
            UnityEngine.Debug.LogWarningFormat("Load Fnt Failed: {0}", fontName);
            return null;
        }

        return (Font)result;
    }


    /// <summary>
    /// 实例化预制件
    /// </summary>
    /// <param name="parent">实例化预制件的父节点</param>
    /// <param name="bundleName">实例化预制件打包名称</param>
    /// <param name="prefabName">实例化预制件名称</param>
    /// <returns></returns>
    public static GameObject LoadPrefab(Transform parent, string bundleName, string prefabName, bool warning = true)
    {
        // The prefab_bundle table can move a prefab to another bundle, and the passed bundleName
        // is only the fallback. For example, a table line Shop, tab, ui_shop sends Shop to ui_shop
        // whatever bundle was passed.
        bundleName = GetPrefabBundleName(prefabName, bundleName);
        // Atlas bundles listed for this bundle and prefab are preloaded before the prefab is
        // loaded, keyed by the remapped bundle name.
        LoadPrefabAtlas(bundleName, prefabName);

        var obj = GetAsset(bundleName, prefabName);

        if (obj == null)
        {
            if (warning)
                UnityEngine.Debug.LogWarningFormat("Load Prefab Failed: {0}, {1}", bundleName, prefabName);
            return null;
        }

        // The prefab object itself stays in the bundle's asset cache, so later calls instantiate
        // it again without reloading.
        var instance = UnityEngine.Object.Instantiate(obj) as GameObject;
        instance.name = prefabName;

        if (parent != null)
        {
            Utils.SetParent(instance.transform, parent);
        }

        return instance;
    }

    #region 异步加载预制体

    /// <summary>
    /// Runs the enumerator as a coroutine on Global.inst, since this class has no component of its
    /// own.
    /// </summary>
    private static Coroutine StartCoroutine(System.Collections.IEnumerator enumerator)
    {
        return Global.inst.StartCoroutine(enumerator);
    }

    /// <summary>
    /// 异步加载预制体
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="parent"></param>
    /// <param name="bundleName"></param>
    /// <param name="assetName"></param>
    /// <param name="action"></param>
    public static void LoadPrefabAsync<T>(Transform parent, string bundleName, string assetName, Action<T> action) where T : Component
    {
        // The callback receives null on any failure; otherwise it receives the instance's T
        // component, which is added when absent.
        Global.inst.StartCoroutine(LoadPrefabCoroutine(parent, bundleName, assetName, (GameObject obj) =>
        {
            if (obj == null)
            {
                action(null);
            }
            else
            {
                T control = obj.GetComponent<T>();
                if (control == null)
                    control = obj.AddComponent<T>();
                action(control);
            }
        }));
    }

    /// <summary>
    /// 异步加载预制体
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="bundleName"></param>
    /// <param name="prefabName"></param>
    /// <param name="action"></param>
    public static void LoadPrefabAsync(Transform parent, string bundleName, string prefabName, Action<GameObject> action)
    {
        Global.inst.StartCoroutine(LoadPrefabCoroutine(parent, bundleName, prefabName, action)); 
    }

    /// <summary>
    /// 异步加载预制体的协程
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="bundleName"></param>
    /// <param name="prefabName"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    private static System.Collections.IEnumerator LoadPrefabCoroutine(Transform parent, string bundleName, string prefabName, Action<GameObject> result)
    {
        // Same remap and atlas preload as LoadPrefab, both done synchronously before the first
        // yield.
        bundleName = GetPrefabBundleName(prefabName, bundleName);
        LoadPrefabAtlas(bundleName, prefabName);

        AssetBundleInfo assetBundleInfo;
        bundles.TryGetValue(bundleName, out assetBundleInfo);
        if (assetBundleInfo == null)
        {
            // The entry is added before any yield, so another load of this bundle in the meantime
            // finds it and waits on its request in the branch below instead of opening the bundle
            // a second time.
            assetBundleInfo = new AssetBundleInfo();
            assetBundleInfo.assets = new Dictionary<string, UnityEngine.Object>();
            bundles.Add(bundleName, assetBundleInfo);

            string path = System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, bundleName);
            // The downloaded copy under persistentDataPath/cdnVer is tried first; if it is absent
            // or fails to load, the streaming assets copy is used.
            if (File.Exists(path) || Directory.Exists(path))
            {
                assetBundleInfo.request = AssetBundle.LoadFromFileAsync(path);
                // Waits on a nested coroutine until the request is done, then takes the bundle
                // from the request.
                yield return StartCoroutine(assetBundleInfo.LoadEnumerator());
                assetBundleInfo.assetBundle = assetBundleInfo.request.assetBundle;
            }
            if (assetBundleInfo.assetBundle == null)
            {
                path = System.IO.Path.Combine(Application.streamingAssetsPath, bundleName);
                assetBundleInfo.request = AssetBundle.LoadFromFileAsync(path);
                yield return StartCoroutine(assetBundleInfo.LoadEnumerator());
                assetBundleInfo.assetBundle = assetBundleInfo.request.assetBundle;
            }
            // On failure the empty entry is removed from bundles, so a later load tries again.
            if (assetBundleInfo.assetBundle == null)
            {
                UnityEngine.Debug.LogWarningFormat("Load AssetBundle Failed: {0}", bundleName);
                bundles.Remove(bundleName);
                // On this failure and on a missing asset, the callback receives null.
                if (result != null)
                    result(null);
                yield break;
            }
        }
        else if (assetBundleInfo.assetBundle == null)
        {
            // Another coroutine is still loading this bundle, so this one waits on that request
            // and takes the bundle from it.
            yield return StartCoroutine(assetBundleInfo.LoadEnumerator());
            assetBundleInfo.assetBundle = assetBundleInfo.request.assetBundle;
            // If that load failed, this call also gives null; the coroutine that created the entry
            // is the one that removes it.
            if (assetBundleInfo.assetBundle == null)
            {
                if (result != null)
                    result(null);
                yield break;
            }
        }

        UnityEngine.Object obj = null;
        // Assets are cached by prefab name in the bundle entry, and this cache is shared with
        // GetAsset.
        if (!assetBundleInfo.assets.TryGetValue(prefabName, out obj))
        {
            var request = assetBundleInfo.assetBundle.LoadAssetAsync(prefabName);
            yield return request;
            obj = request.asset;
            if (obj == null)
            {
                if (result != null)
                    result(null);
                yield break;
            }

            // Checked again because another coroutine may have cached the same asset while this
            // one waited on LoadAssetAsync.
            if (!assetBundleInfo.assets.ContainsKey(prefabName))
            {
                assetBundleInfo.assets.Add(prefabName, obj);
            }
        }

        var instance = UnityEngine.Object.Instantiate(obj) as GameObject;
        instance.name = prefabName;
        Utils.SetParent(instance.transform, parent);
        if (result != null)
        {
            result(instance);
        }
    }
    #endregion
    /// <summary>
    /// 加载控件预制体
    /// </summary>
    /// <typeparam name="T">控件类型</typeparam>
    /// <param name="parent">控件的父节点</param>
    /// <param name="bundleName">控件预制体所属的模块名</param>
    /// <param name="assetName">控件预制体名</param>
    public static T LoadPrefab<T>(Transform parent, string bundleName, string assetName, bool warning = true) where T : Component
    {
        // Same synchronous load as LoadPrefab, with a missing T component added to the new
        // instance.
        var prefab = LoadPrefab(parent, bundleName, assetName, warning);
        if (prefab == null)
            return null;
        else
        {
            T control = prefab.GetComponent<T>();
            if (control == null)
                control = prefab.AddComponent<T>();
            return control;
        }
    }
    
    /// <summary>
    /// 加载模块独立的图片资源
    /// </summary>
    /// <param name="atlasName">模块名</param>
    /// <param name="spriteName">图片名称</param>
    public static Sprite LoadSprite(string atlasName, string spriteName)
    {
        // Sprites come from the raw AssetBundle cache, not from the wrappers used by
        // LoadSpriteNew.
        var result = GetSprite(atlasName, spriteName);

        if (result == null)
        {
            UnityEngine.Debug.LogWarningFormat("Load Sprite Failed: {0}, {1}", atlasName, spriteName);
            return null;
        }

        return (Sprite)result;
    }
    #endregion

    #region 资源加载管理
    /// <summary>
    /// Returns a cached asset, or else loads it synchronously from its bundle and caches it. A
    /// bundle not yet in bundles is opened first. A null result, from a missing bundle or asset, is
    /// not cached, so the next call tries again.
    /// </summary>
    private static UnityEngine.Object GetAsset(string bundleName, string assetName)
    {
        AssetBundleInfo assetBundleInfo;
        bundles.TryGetValue(bundleName, out assetBundleInfo);

        if (assetBundleInfo != null)
        {
            UnityEngine.Object assetObject;
            if (assetBundleInfo.assets.TryGetValue(assetName, out assetObject))
            {
                return assetObject;
            }
        }
        else
        {
            assetBundleInfo = LoadAssetBundle(bundleName);
            if (assetBundleInfo == null)
            {
                return null;
            }
        }

        // Reached both for a known bundle whose asset is not yet cached and for a bundle that was
        // just opened.
        var assetObject1 = assetBundleInfo.assetBundle.LoadAsset(assetName);
        if (assetObject1 == null)
        {
            return null;
        }

        // Add cannot collide here, because the name was absent from this cache at the lookup
        // above.
        assetBundleInfo.assets.Add(assetName, assetObject1);

        return assetObject1;
    }

    /// <summary>
    /// Unlike GetAsset, a cache miss loads every sprite of the atlas into the cache at once and
    /// then looks up the one asked for. A name still missing afterwards returns null, and each
    /// later miss repeats the full load.
    /// </summary>
    private static UnityEngine.Object GetSprite(string atlasName, string spriteName)
    {
        AssetBundleInfo assetBundleInfo;
        bundles.TryGetValue(atlasName, out assetBundleInfo);
        if (assetBundleInfo != null)
        {
            UnityEngine.Object sprite;
            if (assetBundleInfo.assets.TryGetValue(spriteName, out sprite))
            {
                return sprite;
            }
        }
        else
        {
            assetBundleInfo = LoadAssetBundle(atlasName);
            if (assetBundleInfo == null)
            {
                return null;
            }
        }

        LoadSprites(assetBundleInfo, atlasName);

        if (assetBundleInfo.assets.TryGetValue(spriteName, out UnityEngine.Object obj))
        {
            return obj;
        }

        return null;
    }


    /// <summary>
    /// Opens a bundle synchronously and registers it in bundles. Every caller checks bundles first,
    /// since Add throws for a name already present. Null or empty names are rejected with a
    /// warning.
    /// </summary>
    private static AssetBundleInfo LoadAssetBundle(string abname)
    {
        if (string.IsNullOrEmpty(abname))
        {
            UnityEngine.Debug.LogWarning("AssetBundle name is null or empty.");
            return null;
        }

        AssetBundle ab = null;
        // The name is tested as either a file or a directory under persistentDataPath/cdnVer, and
        // only then is the downloaded copy loaded.
        if (System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, abname)) || System.IO.Directory.Exists(System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, abname)))
        {
            ab = LoadFromPersistent(abname);
        }
        // Falls back to streaming assets when there is no downloaded copy or the downloaded copy
        // failed to load.
        if (ab == null)
        {
            ab = LoadFromAssets(abname);
        }
        if (ab == null)
        {
            Debug.LogWarningFormat("Load AssetBundle Failed: {0}", abname);
            return null;
        }
        // A new entry starts with an empty asset cache, which GetAsset, LoadSprites and the
        // coroutine loader fill.
        var info = new AssetBundleInfo();
        info.assetBundle = ab;
        info.assets = new Dictionary<string, UnityEngine.Object>();

        bundles.Add(abname, info);
        return info;
    }
    private static AssetBundle LoadFromAssets(string abname)
    {
        return AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.streamingAssetsPath, abname));
    }

    private static AssetBundle LoadFromPersistent(string abname)
    {
        return AssetBundle.LoadFromFile(System.IO.Path.Combine(Application.persistentDataPath, Global.cdnVer, abname));
    }

    private static void LoadSprites(AssetBundleInfo assetBundleInfo, string atlasName)
    {
        // Strips everything up to the first underscore to get the atlas asset name, so
        // atlas_common gives common. A name with no underscore is used whole, since IndexOf
        // returns -1 and the substring starts at 0.
        string path = atlasName.Substring(atlasName.IndexOf('_') + 1);
        var sprites = assetBundleInfo.assetBundle.LoadAssetWithSubAssets(path);
        if (sprites != null & sprites.Length > 0)
        {
            int len = sprites.Length;
            for (int i = 0; i < len; i++)
            {
                var sp = sprites[i];
                
                // Only Sprite sub-assets are cached, keyed by sprite name; when several sprites
                // share a name, the first one wins.
                if (sp is Sprite && !assetBundleInfo.assets.ContainsKey(sp.name))
                {
                    assetBundleInfo.assets.Add(sp.name, sp);
                }
            }
        }
    }

    /// <summary>
    /// 已加载的资源包
    /// </summary>
    private static Dictionary<string, AssetBundleInfo> bundles = new Dictionary<string, AssetBundleInfo>();


    /// <summary>
    /// Per-bundle state shared by the synchronous and coroutine loaders: the opened bundle (null
    /// while an async load is pending), its asset cache by name, and the pending async request.
    /// </summary>
    public class AssetBundleInfo
    {
        public AssetBundle assetBundle;
        public Dictionary<string, UnityEngine.Object> assets;
        public AssetBundleCreateRequest request;

        /// <summary>
        /// Yields one frame at a time until the request is done, and ends at once when there is no
        /// request.
        /// </summary>
        public System.Collections.IEnumerator LoadEnumerator()
        {
            while (request != null && !request.isDone)
            {
                yield return null;
            }
        }
    }
    #endregion

    #region 预制件绑定序列帧
    /// <summary>
    /// Maps bundle_asset keys to the atlas bundles that the prefab needs; it is filled from the
    /// config text prefab_atlas on first use.
    /// </summary>
    private static Dictionary<string, string[]> prefabAtlas = new Dictionary<string, string[]>();
    private static void LoadPrefabAtlas(string bundleName, string assetName)
    {
        // Parsed only while the table is empty, so a file with no usable lines is read again on
        // every call; ReloadConfig clears the table to force a re-read.
        if (prefabAtlas.Count == 0)
        {
            var obj = GetAsset("config", "prefab_atlas");
            if (obj == null)
            {
                UnityEngine.Debug.LogWarningFormat("Load Prefab Atlas Failed:{0} {1}", bundleName, assetName);
                return;
            }
            // Each line is a key, a tab and a semicolon list; blank lines, // lines and lines with
            // fewer than two columns are skipped. A repeated key makes Add throw.
            string[] arr = ((TextAsset)obj).text.Replace("\r", "").Split('\n');
            for (int i = 0; i < arr.Length; i++)
            {
                string str = arr[i].Trim();
                if (string.IsNullOrEmpty(str) || string.IsNullOrWhiteSpace(str))
                    continue;
                if (str.StartsWith("//"))
                    continue;
                string[] subarr = str.Split('\t');
                if (subarr.Length < 2)
                    continue;
                string key = subarr[0];
                string[] value = subarr[1].Split(';');
                prefabAtlas.Add(key, value);
            }
        }
        // The key is bundle, underscore, asset: bundle ui and asset Shop give ui_Shop, and a line
        // mapping ui_Shop to atlas_a;atlas_b preloads atlas_a and atlas_b.
        var combine = string.Format("{0}_{1}", bundleName, assetName);
        if (prefabAtlas.ContainsKey(combine))
        {
            var arr = prefabAtlas[combine];
            for (int i = 0; i < arr.Length; i++)
            {
                Preload(arr[i]);
            }
        }
    }
    #endregion

    #region 预制件绑定分包
    /// <summary>
    /// Maps a prefab name to the bundle that holds it; it is filled from the config text
    /// prefab_bundle on first use and cleared by ReloadConfig.
    /// </summary>
    private static Dictionary<string, string> prefabBundle = new Dictionary<string, string>();
    /// <summary>
    /// 获取实例化预制件所属的打包名
    /// </summary>
    /// <param name="prefabName"></param>
    /// <param name="defaultBundle"></param>
    /// <returns></returns>
    private static string GetPrefabBundleName(string prefabName, string defaultBundle)
    {
        // Re-parsed while empty, like prefabAtlas; if the file cannot be loaded, the passed bundle
        // is used and the next call tries again.
        if (prefabBundle.Count == 0)
        {
            var obj = GetAsset("config", "prefab_bundle");
            if (obj == null)
            {
                UnityEngine.Debug.LogWarningFormat("Load Prefab Bundle Failed:{0} {1}", "config", "prefab_bundle");
                return defaultBundle;
            }
            string[] arr = ((TextAsset)obj).text.Replace("\r", "").Split('\n');
            for (int i = 0; i < arr.Length; i++)
            {
                string str = arr[i].Trim();
                if (string.IsNullOrEmpty(str) || string.IsNullOrWhiteSpace(str))
                    continue;
                if (str.StartsWith("//"))
                    continue;
                string[] subarr = str.Split('\t');
                if (subarr.Length < 2)
                    continue;
                string key = subarr[0];
                string value = subarr[1];
                // Unlike in prefabAtlas, a repeated prefab name only produces a warning, and its
                // first bundle is kept.
                if (!prefabBundle.ContainsKey(key))
                {
                    prefabBundle.Add(key, value);
                }
                else
                {
                    UnityEngine.Debug.LogWarningFormat("duplicated prefab name {0}", key);
                }
            }
        }

        string bundleName = defaultBundle;
        // TryGetValue sets bundleName to null on a miss, so the fallback is returned explicitly.
        if (prefabBundle.TryGetValue(prefabName, out bundleName))
        {
            return bundleName;
        }

        return defaultBundle;
    }
    #endregion
}
}
