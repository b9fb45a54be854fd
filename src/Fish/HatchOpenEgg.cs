/*
 * Plays the open-egg sound when the object starts, and lets the caller set the egg image from the
 * hatch atlas by sprite name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class HatchOpenEgg : MonoBehaviour
    {
        private void Start()
        {
            Audio.PlayEffect("activity_hatch_openegg");
        }

        public void SetEggIcon(string icon)
        {
            egg.sprite = Asset.LoadSprite("atlas_hatch", icon);
        }
        
        public Image egg;
    }
}
