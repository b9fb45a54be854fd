/*
 * Loads a tab-separated table of bundle names and folder paths into a dictionary, then answers
 * lookups by name and three filtered listings of it. Parse must run first; Asset calls it through
 * InitAsset and then resolves folder names with TryGetValue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MotionFramework.Resource;

namespace Fish
{
    /// <summary>
    /// 打包名字与打包路径映射关系
    /// 键：打包名字
    /// 值：打包路径
    /// </summary>
    public class BuildMap
    {
        private readonly Dictionary<string, string> _buildMapping = new Dictionary<string, string>(1000);

        /// <summary>
        /// With isEditor set, the file is read straight from disk at its project-relative path;
        /// otherwise it is loaded through the ResourceManager. Missing or empty text throws, as
        /// does a bundle name seen twice, including one already stored by an earlier Parse.
        /// </summary>
        public void Parse(bool isEditor)
        {
            string buildMappingString = null;
            if (isEditor)
            {
                buildMappingString = File.ReadAllText(AssetDefine.BuildFileAssetPath);
            }
            else
            {
                var operationHandle = ResourceManager.Instance.LoadAssetSync<UnityEngine.TextAsset>(AssetDefine.BuildFileAssetPath);
                if (operationHandle.AssetObject != null)
                    buildMappingString = (operationHandle.AssetObject as UnityEngine.TextAsset).text;
            }

            if (string.IsNullOrEmpty(buildMappingString))
            {
                throw new Exception($"Failed Parse {AssetDefine.BuildFileAssetPath}");
            }

            // Each line is name, tab, path. Columns after the second are ignored, and blank, //
            // and single-column lines are skipped; for example, ui_main, tab,
            // Assets/UI/Prefab/Main maps ui_main to that folder.
            string[] arr = buildMappingString.Replace("\r", "").Split('\n');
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
                if (!_buildMapping.ContainsKey(key))
                {
                    _buildMapping.Add(key, value);
                }
                else
                {
                    throw new Exception($"Found same budnle name : {key}");
                }
            }
        }

        /// <summary>
        /// 获取所有鱼和特效目录列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetEffectAndFishFolderList()
        {
            var result = new List<string>();
            foreach (var pair in _buildMapping)
            {
                // Matches on the same fish and effect name prefixes that Asset.LoadPrefabNew
                // tests, and returns the folder paths.
                if (pair.Key.StartsWith("effect") || pair.Key.StartsWith("fish"))
                {
                    result.Add(pair.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// 获取所有的LuaApp目录列表
        /// </summary>
        /// <returns></returns>
        public List<BundleInfo> GetLuaFolderList()
        {
            var result = new List<BundleInfo>();
            foreach (var pair in _buildMapping)
            {
                // Keeps both the name and the path of each lua_ entry, in dictionary enumeration
                // order.
                if (pair.Key.StartsWith("lua_"))
                {
                    result.Add(new BundleInfo(pair.Key, pair.Value));
                }
            }
            return result;
        }

        /// <summary>
        /// 获取所有的UI预制件目录
        /// </summary>
        public List<string> GetUIPrefabFolderList()
        {
            var result = new List<string>();
            foreach (var pair in _buildMapping)
            {
                // Filters on the folder path rather than the name, so any bundle stored under
                // Assets/UI/Prefab/ is included.
                if (pair.Value.StartsWith("Assets/UI/Prefab/"))
                {
                    result.Add(pair.Value);
                }
            }
            return result;
        }

        public bool TryGetValue(string key, out string value)
        {
            return _buildMapping.TryGetValue(key, out value);
        }

        public struct BundleInfo
        {
            public string BundleName;
            public string BundlePath;

            public BundleInfo(string name, string path)
            {
                BundleName = name;
                BundlePath = path;
            }
        }
    }
}
