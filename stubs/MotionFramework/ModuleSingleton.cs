// Stand-in for MotionFramework (an outside library): ModuleSingleton<T>, the base of a module that
// is reachable through a static Instance; MotionEngine.CreateModule sets it.
namespace MotionFramework
{
    public abstract class ModuleSingleton<T> where T : class, IModule
    {
        /// <summary>The module created by MotionEngine.CreateModule&lt;T&gt;, or null before that.</summary>
        public static T Instance { get; internal set; }
    }
}
