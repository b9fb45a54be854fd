// Stand-in for MotionFramework (an outside library): LocalBundleServices, bundle services without a
// CDN: every bundle is read from Application.streamingAssetsPath.
using System.Collections;
using System.IO;

namespace MotionFramework.Resource
{
    public sealed class LocalBundleServices : IBundleServices
    {
        /// <summary>Nothing to prepare here: completes at once (simulation is not used, there is no editor).</summary>
        public IEnumerator InitializeAsync(bool simulation)
        {
            yield break;
        }

        AssetBundleInfo IBundleServices.GetAssetBundleInfo(string bundleName)
        {
            return new AssetBundleInfo(bundleName, Path.Combine(UnityEngine.Application.streamingAssetsPath, bundleName));
        }
    }
}
