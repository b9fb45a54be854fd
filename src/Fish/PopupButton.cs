using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A lobby button that opens a window: its click (OnClick) loads bundleName/prefabName into
    /// the popup layer, once.
    /// </summary>
    public class PopupButton : MonoBehaviour
    {
        public string bundleName;
        public string prefabName;

        public void OnClick()
        {
            UIPopup.Load(bundleName, prefabName, true);
        }
    }
}
