// Stand-in for MotionFramework (an outside library): ELogLevel, the levels of the framework's log
// that MotionEngine hands to the log callback given at initialization.
namespace MotionFramework
{
    public enum ELogLevel
    {
        Log,
        Warning,
        Error,
        Exception,
    }
}
