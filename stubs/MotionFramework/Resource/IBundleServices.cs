// Stand-in for MotionFramework (an outside library): IBundleServices, what the resource manager
// asks to find a bundle (LocalBundleServices, or the PatchManager with its download cache).
namespace MotionFramework.Resource
{
    public interface IBundleServices
    {
        /// <summary>Where the bundle of that name is read from.</summary>
        AssetBundleInfo GetAssetBundleInfo(string bundleName);
    }
}
