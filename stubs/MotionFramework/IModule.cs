// Stand-in for MotionFramework (an outside library): IModule, the interface of a game module that
// MotionEngine creates and updates.
namespace MotionFramework
{
    public interface IModule
    {
        /// <summary>Called once by MotionEngine.CreateModule with the creation parameter (or null).</summary>
        void OnCreate(object createParam);

        /// <summary>Called by MotionEngine.Update each frame, in module creation order.</summary>
        void OnUpdate();

        /// <summary>Debug drawing; nothing calls it here (there is no renderer).</summary>
        void OnGUI();
    }
}
