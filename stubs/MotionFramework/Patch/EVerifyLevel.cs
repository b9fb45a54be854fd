// Stand-in for MotionFramework (an outside library): EVerifyLevel, how strictly the patch manager
// checks a cached file: Low = the right size; Middle and High = the right size and MD5.
namespace MotionFramework.Patch
{
    public enum EVerifyLevel
    {
        Low,
        Middle,
        High,
    }
}
