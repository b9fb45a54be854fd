/*
 * Marks the guide scene as current on load, and on destroy releases game state and clears the
 * single-mode flag.
 */
using Fish;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    public class SceneGuide : MonoBehaviour
    {
        public static string SCENE_GUIDE = "guide";

        void Awake()
        {
            Global.currentScene = SCENE_GUIDE;
        }

        void OnDestroy()
        {
            Game.Release();
            Game.isSingleMode = false;
        }
    }
}
