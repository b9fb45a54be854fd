// Stand-in for MotionFramework (an outside library): ResourceManager, the resource module. It loads
// assets by location "<bundle name>/<asset name>": the bundle services give the bundle's folder,
// UnityEngine.AssetBundle.LoadFromFile opens it, and the asset is read from it. Loaded bundles and
// assets are kept with reference counts until UnloadUnusedAssets.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MotionFramework.Resource
{
    public sealed class ResourceManager : ModuleSingleton<ResourceManager>, IModule
    {
        public class CreateParameters
        {
            /// <summary>Editor simulation (AssetDatabase); there is no editor here, so it is not used.</summary>
            public bool SimulationOnEditor;

            /// <summary>Prefixed (with "/") to every location when not empty.</summary>
            public string LocationRoot;

            /// <summary>Where bundles are found. Required.</summary>
            public IBundleServices BundleServices;

            /// <summary>
            /// Kept but not applied: our bundles are plain folders, so no file offset is skipped and
            /// nothing is decrypted.
            /// </summary>
            public IDecryptServices DecryptServices;

            /// <summary>Seconds between automatic UnloadUnusedAssets calls; zero or less turns it off.</summary>
            public float AutoReleaseInterval;
        }

        readonly Dictionary<string, BundleEntry> bundles = new Dictionary<string, BundleEntry>(StringComparer.Ordinal);
        readonly Dictionary<(string, Type, bool), AssetProvider> assets = new Dictionary<(string, Type, bool), AssetProvider>();
        string locationRoot;
        IBundleServices bundleServices;
        IDecryptServices decryptServices;
        float autoReleaseInterval;
        float sinceRelease;

        void IModule.OnCreate(object createParam)
        {
            var param = createParam as CreateParameters;
            if (param == null)
                throw new Exception($"{nameof(ResourceManager)} create param is invalid.");
            if (param.BundleServices == null)
                throw new Exception($"{nameof(ResourceManager)}: {nameof(CreateParameters.BundleServices)} is null.");
            locationRoot = param.LocationRoot;
            bundleServices = param.BundleServices;
            decryptServices = param.DecryptServices; // not applied, see CreateParameters.DecryptServices
            autoReleaseInterval = param.AutoReleaseInterval;
        }

        void IModule.OnUpdate()
        {
            if (autoReleaseInterval <= 0f)
                return;
            sinceRelease += Time.unscaledDeltaTime;
            if (sinceRelease >= autoReleaseInterval)
            {
                sinceRelease = 0f;
                UnloadUnusedAssets();
            }
        }

        void IModule.OnGUI()
        {
        }

        /// <summary>Loads the asset at the location as T; on failure the handle's AssetObject is null (and an error is logged).</summary>
        public AssetOperationHandle LoadAssetSync<T>(string location) where T : UnityEngine.Object
        {
            return Load(location, typeof(T), false);
        }

        /// <summary>Loads the asset at the location with its sub assets of type T (AllAssets); null AllAssets on failure.</summary>
        public AssetOperationHandle LoadSubAssetsSync<T>(string location) where T : UnityEngine.Object
        {
            return Load(location, typeof(T), true);
        }

        /// <summary>
        /// Drops every asset no handle holds any more, then unloads (with its objects) every bundle
        /// none of the kept assets comes from.
        /// </summary>
        public void UnloadUnusedAssets()
        {
            var usedBundles = new HashSet<string>(StringComparer.Ordinal);
            foreach (var pair in new List<KeyValuePair<(string, Type, bool), AssetProvider>>(assets))
            {
                if (pair.Value.RefCount <= 0)
                    assets.Remove(pair.Key);
                else
                    usedBundles.Add(pair.Value.BundleName);
            }
            foreach (string bundleName in new List<string>(bundles.Keys))
            {
                if (usedBundles.Contains(bundleName))
                    continue;
                bundles[bundleName].Bundle.Unload(true);
                bundles.Remove(bundleName);
            }
        }

        AssetOperationHandle Load(string location, Type type, bool subAssets)
        {
            if (string.IsNullOrEmpty(location))
            {
                MotionLog.Error("Asset location is null or empty.");
                return default(AssetOperationHandle);
            }
            string path = string.IsNullOrEmpty(locationRoot) ? location : locationRoot.TrimEnd('/') + "/" + location;
            var key = (path, type, subAssets);
            if (assets.TryGetValue(key, out var cached))
            {
                cached.RefCount++;
                return new AssetOperationHandle(cached);
            }

            int slash = path.LastIndexOf('/');
            if (slash <= 0 || slash == path.Length - 1)
            {
                MotionLog.Error($"Invalid asset location : {path}");
                return default(AssetOperationHandle);
            }
            string bundleName = path.Substring(0, slash);
            string assetName = path.Substring(slash + 1);

            BundleEntry entry = LoadBundle(bundleName);
            if (entry == null)
                return default(AssetOperationHandle);

            AssetProvider provider;
            if (subAssets)
            {
                UnityEngine.Object[] all = entry.Bundle.LoadAssetWithSubAssets(assetName, type);
                if (all == null || all.Length == 0)
                {
                    MotionLog.Error($"Failed to load sub assets : {assetName} ({type.Name}) from bundle : {bundleName}");
                    return default(AssetOperationHandle);
                }
                provider = new AssetProvider(bundleName, all[0], all);
            }
            else
            {
                UnityEngine.Object asset = entry.Bundle.LoadAsset(assetName, type);
                if (asset == null)
                {
                    MotionLog.Error($"Failed to load asset : {assetName} ({type.Name}) from bundle : {bundleName}");
                    return default(AssetOperationHandle);
                }
                provider = new AssetProvider(bundleName, asset, null);
            }
            provider.RefCount = 1;
            assets[key] = provider;
            return new AssetOperationHandle(provider);
        }

        BundleEntry LoadBundle(string bundleName)
        {
            if (bundles.TryGetValue(bundleName, out var entry))
                return entry;
            AssetBundleInfo info = bundleServices.GetAssetBundleInfo(bundleName);
            if (info == null || string.IsNullOrEmpty(info.LocalPath))
            {
                MotionLog.Error($"Not found bundle : {bundleName}");
                return null;
            }
            // The decrypt services' offset is not applied: our bundles are plain folders.
            AssetBundle bundle = AssetBundle.LoadFromFile(info.LocalPath);
            if (bundle == null)
            {
                MotionLog.Error($"Failed to load bundle : {bundleName} from {info.LocalPath}");
                return null;
            }
            entry = new BundleEntry(info, bundle);
            bundles.Add(bundleName, entry);
            return entry;
        }
    }
}
