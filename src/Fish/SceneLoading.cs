using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Fish
{
    /// <summary>
    /// Scene changes behind a loading screen (view ui_base/loading, kept across the change): the
    /// screen shows the background loadingName (default: the scene's name), the scene loads, and
    /// the screen goes once the new scene is up (the lobby and game scenes have their own cover).
    /// A null scene only puts the screen up; a later call picks the scene.
    /// </summary>
    public static class SceneLoading
    {
        static Loading cover;

        /// <summary>The scene that was current when the last scene change began.</summary>
        public static string LastSceneName { get; private set; }

        public static void LoadScene(string sceneName, string loadingName = null)
        {
            if (cover == null)
            {
                cover = Asset.LoadPrefab<Loading>(null, "ui_base", "loading");
                if (cover != null) Object.DontDestroyOnLoad(cover.gameObject);
            }
            if (cover != null) cover.LoadBg(loadingName ?? sceneName ?? Global.currentScene);
            if (sceneName == null) return;

            LastSceneName = Global.currentScene;
            if (cover == null)
            {
                SceneManager.LoadScene(sceneName);
                return;
            }
            cover.StartCoroutine(Load(cover, sceneName));
        }

        static IEnumerator Load(Loading loading, string sceneName)
        {
            yield return SceneManager.LoadSceneAsync(sceneName);
            Object.Destroy(loading.gameObject);
        }
    }
}
