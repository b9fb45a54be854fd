// Stand-in for MotionFramework (an outside library): the scene module SceneManager. It changes the
// main scene through UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (the engine stand-in
// takes the last part of the location as the scene name).
namespace MotionFramework.Scene
{
    public sealed class SceneManager : ModuleSingleton<SceneManager>, IModule
    {
        void IModule.OnCreate(object createParam) { }
        void IModule.OnUpdate() { }
        void IModule.OnGUI() { }

        /// <summary>Loads the scene at the location in place of the current one; activeOnLoad sets allowSceneActivation.</summary>
        public void ChangeMainScene(string location, bool activeOnLoad)
        {
            MotionLog.Log($"Change main scene : {location}");
            UnityEngine.AsyncOperation op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(location);
            if (op != null)
                op.allowSceneActivation = activeOnLoad;
        }
    }
}
