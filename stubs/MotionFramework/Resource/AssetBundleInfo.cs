// Stand-in for MotionFramework (an outside library): AssetBundleInfo, where a bundle is read from
// (given by the bundle services, passed to the decrypt services).
namespace MotionFramework.Resource
{
    public class AssetBundleInfo
    {
        /// <summary>The bundle name: the folder part of an asset location, e.g. "Assets/Config".</summary>
        public readonly string BundleName;

        /// <summary>The full path of the bundle (a folder here) to load.</summary>
        public readonly string LocalPath;

        public AssetBundleInfo(string bundleName, string localPath)
        {
            BundleName = bundleName;
            LocalPath = localPath;
        }
    }
}
