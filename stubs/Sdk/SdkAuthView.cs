// Stand-in for the sign-in SDK's own real-name view (an outside SDK's native window): not the
// real SDK. A window over the whole game (its own canvas, sorted above the game's), whose
// full-screen mask takes every click and touch meant for the game, with the SDK's form: name, ID
// number and a button that checks them through SDKInterface.DoUserIdentify. It has no close
// button: the SDK takes it down once the player is verified.
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class SdkAuthView : MonoBehaviour
    {
        /// <summary>Puts the view up over the game, its button checking through sdk.</summary>
        public static SdkAuthView Show(SDKInterface sdk)
        {
            var go = new GameObject("SDKAuthView");
            DontDestroyOnLoad(go);
            go.AddComponent<Canvas>().sortingOrder = short.MaxValue;
            var mask = Child(go, "mask").AddComponent<RectTransform>();
            mask.anchorMin = Vector2.zero;
            mask.anchorMax = Vector2.one;
            mask.gameObject.AddComponent<Image>();
            var fullName = Child(go, "name").AddComponent<InputField>();
            var id = Child(go, "id").AddComponent<InputField>();
            Child(go, "btn_ok").AddComponent<Button>().onClick.AddListener(() => sdk.DoUserIdentify(fullName.text, id.text));
            return go.AddComponent<SdkAuthView>();
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
