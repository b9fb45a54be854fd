/*
 * Shows a laser-drop reward panel for the local player only. All fields must be set before Start
 * runs. On Start it writes the gain and item-count texts and moves the big-win panel under the
 * object tagged EffectUpperRoot. It then loads the icon for itemId from the dragon atlas, sizes it
 * from the sprite bounds, and fires two property events.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectLaserDrop : MonoBehaviour
    {
        [HideInInspector]
        public int itemId = 1;
        [HideInInspector]
        public int seatId;
        [HideInInspector]
        public long itemCount;
        [HideInInspector]
        public int goldEvtId;
        [HideInInspector]
        public int laserEvtId;
        [HideInInspector]
        public long gain;
        public GameObject bigWinGo;
        public Text gainText;
        public Text itemCountText;
        public Image bigWinIcon;
        string iconName;

        void Start()
        {
            BigWin();
        }

        void BigWin()
        {
            // 本地玩家才播效果
            if (seatId != Game.seatId)
            {
                return;
            }

            // FindGameObjectWithTag returns null when nothing carries the tag, so an object tagged
            // EffectUpperRoot must exist for the reparent below to work.
            var bigWinParent = GameObject.FindGameObjectWithTag("EffectUpperRoot");
            gainText.text = Utils.GetGainNumberString(gain);
            itemCountText.text = "x" + itemCount.ToString();
            bigWinGo.transform.SetParent(bigWinParent.transform);
            bigWinGo.SetActive(true);

            iconName = "dragon_laser_" + itemId;
            bigWinIcon.sprite = Asset.LoadSprite("atlas_dragon", iconName);
            // The sprite's bounds are in world units and are scaled by 100, so a 1.5 × 1 sprite
            // gets a 150 × 100 rect.
            bigWinIcon.rectTransform.sizeDelta = bigWinIcon.sprite.bounds.size * 100;

            // Both events fire only for the local seat, because of the early return above.
            EventCenter.Trigger(PropertyEvents.event_add_property, goldEvtId);
            EventCenter.Trigger(PropertyEvents.event_add_property, laserEvtId);
        }
    }
}
