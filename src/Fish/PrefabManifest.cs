/*
 * Loads the prefab manifest through the ResourceManager into a dictionary from prefab name to full
 * asset path, which Asset uses to find fish and effect prefabs.
 */
using System;
using System.Collections.Generic;
using MotionFramework.Resource;

namespace Fish
{
    /// <summary>
    /// 预制件路径映射配置表
    /// </summary>
    public class PrefabManifest
    {
        private readonly Dictionary<string, string> _fileMapping = new Dictionary<string, string>(1000);

        /// <summary>
        /// Missing or empty text throws. Lines are prefab name, tab, asset path; blank, // and
        /// single-column lines are skipped. A name seen twice throws, so a second Parse of the same
        /// file on the same instance also throws.
        /// </summary>
        public void Parse()
        {
            string prefabMapingString = null;
            var operationHandle = ResourceManager.Instance.LoadAssetSync<UnityEngine.TextAsset>(AssetDefine.PrefabManifestAssetPath);
            if (operationHandle.AssetObject != null)
                prefabMapingString = (operationHandle.AssetObject as UnityEngine.TextAsset).text;

            if (string.IsNullOrEmpty(prefabMapingString))
            {
                throw new Exception($"Failed Parse {AssetDefine.PrefabManifestAssetPath}");
            }

            string[] arr = prefabMapingString.Replace("\r", "").Split('\n');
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
                if (!_fileMapping.ContainsKey(key))
                {
                    _fileMapping.Add(key, value);
                }
                else
                {
                    throw new Exception($"Found same prefab name : {key}");
                }
            }
        }

        public bool TryGetValue(string key, out string value)
        {
            return _fileMapping.TryGetValue(key, out value);
        }
    }
}
