/*
 * Holds the asset paths of three text manifests; BuildMap and PrefabManifest load the first two.
 */
namespace Fish
{
    public class AssetDefine
    {
        /// <summary>
        /// 打包映射文件路径
        /// </summary>
        public const string BuildFileAssetPath = "Assets/Config/build.bytes";

        /// <summary>
        /// 预制件路径映射文件路径
        /// </summary>
        public const string PrefabManifestAssetPath = "Assets/Config/PrefabManifest.bytes";

        /// <summary>
        /// Lua清单文件路径
        /// </summary>
        public const string LuaManifestAssetPath = "Assets/Config/LuaManifest.bytes";

    }
}
