// Stand-in for MotionFramework (an outside library): IDecryptServices and EDecryptMethod, how the
// resource manager would be told to read encrypted bundles. Our bundles are plain folders: the
// resource manager keeps the services but applies no offset and decrypts nothing.
namespace MotionFramework.Resource
{
    public enum EDecryptMethod
    {
        None,
        FileOffset,
        FileMemory,
    }

    public interface IDecryptServices
    {
        EDecryptMethod DecryptType { get; }
        ulong GetDecryptOffset(AssetBundleInfo bundleInfo);
        byte[] GetDecryptBinary(AssetBundleInfo bundleInfo);
    }
}
