/*
 * Holds one dropped item's icon; SetIcon loads the named atlas_icon sprite and skips the load when
 * no Image is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class HatchDropSingle : MonoBehaviour
    {
        public Image icon;
        public void SetIcon(string iconName)
        {
            if (icon != null)
            {
                icon.sprite = Asset.LoadSprite("atlas_icon", iconName);
            }
        }
    }
}
