// Stand-in for MotionFramework (an outside library): the resource manager's internal records of a
// loaded bundle and of a loaded asset, with their reference counts.
using UnityEngine;

namespace MotionFramework.Resource
{
    internal sealed class BundleEntry
    {
        internal readonly AssetBundleInfo Info;
        internal readonly AssetBundle Bundle;

        internal BundleEntry(AssetBundleInfo info, AssetBundle bundle)
        {
            Info = info;
            Bundle = bundle;
        }
    }

    internal sealed class AssetProvider
    {
        internal readonly string BundleName;
        internal readonly UnityEngine.Object AssetObject;
        internal readonly UnityEngine.Object[] AllAssets;
        internal int RefCount;

        internal AssetProvider(string bundleName, UnityEngine.Object assetObject, UnityEngine.Object[] allAssets)
        {
            BundleName = bundleName;
            AssetObject = assetObject;
            AllAssets = allAssets;
        }

        internal void Release()
        {
            if (RefCount > 0)
                RefCount--;
        }
    }
}
