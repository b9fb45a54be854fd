/*
 * Plays a turntable animation at a seat and drops count laser icons from a fish position. The
 * icons burst outward, pause and then fly into the seat. Play destroys the effect at once for item
 * ids outside 3106 to 3109. Copy reuses the template item for index 0 and clones it for the rest.
 * For the local seat, each copy registers a 3 second property event worth one item, when
 * isAddProperty allows it. The effect object is destroyed 4 s after Play.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectDropLaser : MonoBehaviour
    {
        public Transform wheel;
        public Animator animator;
        public Image icon;
        public GameObject item;

        public void Play(int seatId, int itemId, int count, Vector2 fishPosUI, bool isAddProperty = true)
        {
            if (itemId < 3106 || itemId > 3109)
            {
                Destroy(gameObject);
                return;
            }

            // The suffix runs from 1 to 4, e.g. itemId 3107 loads "icon_laser_fall_2".
            string iconId = "icon_laser_fall_" + (itemId - 3105);
            int relativeSeatId = Position.GetRelativeSeat(seatId);
            Vector2 dropTargetUI = Position.GetSeatPositionUI(relativeSeatId);

            wheel.localPosition = Position.GetSwingPositionUI(relativeSeatId);
            icon.sprite = Asset.LoadSprite("atlas_icon", iconId);

            animator.Play("ui_turntable_anim");

            for (int i = 0; i < count; ++i)
            {
                GameObject copy = Copy(i);
                copy.transform.GetChild(0).Find("icon_laser").GetComponent<Image>().sprite = Asset.LoadSprite("atlas_icon", iconId);
                if (seatId == Game.seatId & isAddProperty)
                {
                    HandlerPlayerProperty.inst.RegisterPropertyEvent(3.0f, 1L, itemId);
                }
                copy.SetActive(false);

                // The integer Range excludes its upper bound, so each offset falls between -90 and
                // 89 units around the fish.
                Vector2 dropTargetOffset = fishPosUI + new Vector2(UnityEngine.Random.Range(-90, 90), UnityEngine.Random.Range(-90, 90));
                copy.transform.localPosition = fishPosUI;
                copy.transform.localScale = Vector3.zero;

                // Copy i leaves for the seat at 1.5 + 0.1*count + 0.05*i seconds. With count 3,
                // copy 0 leaves at 1.8 s and copy 2 at 1.9 s, so arrivals come 0.05 s apart.
                copy.RunAction(GAction.Sequence(GAction.DelayTime(0.15f * i), GAction.Show(), GAction.CallFunc(() =>
                {
                    Audio.PlayEffect("boss_1510_reward_item");
                }), GAction.Spawn(
                    GAction.Sequence(GAction.ScaleTo(0.5f, 1.15f, 1.15f), GAction.ScaleTo(0.15f, 1f, 1f)),
                    GAction.MoveTo(1.5f, dropTargetOffset).Ease(EaseType.ExpoOut)
                ), GAction.DelayTime(count * 0.1f - i * 0.1f), GAction.MoveTo(0.3f, dropTargetUI).Ease(EaseType.QuadIn), GAction.RemoveSelf()));
            }
            Destroy(gameObject, 4);
        }

        private GameObject Copy(int i)
        {
            // Index 0 animates the template itself, so a count of 0 leaves the template untouched
            // and only the wheel animates.
            if (i == 0)
            {
                return item;
            }
            return Instantiate(item, transform);
        }

        private void DestroySelf()
        {
            Destroy(gameObject);
        }
    }
}
