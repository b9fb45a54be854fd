/*
 * Plays the drop animation for a laser item; item ids 3106 through 3109 are accepted, and any
 * other id destroys the effect at once. Each of count copies of the item template pops out at the
 * fish position, drifts to a random point near it, waits, then flies to the owning seat and
 * removes itself. The whole object is destroyed four seconds after Play.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class HatchDropLaser : MonoBehaviour
    {
        public Image icon;
        public GameObject item;
        public void Play(int seatId, int itemId, int count, Vector2 fishPosUI)
        {
            if (itemId < 3106 || itemId > 3109)
            {
                Destroy(gameObject);
                return;
            }
            // The sprite suffix is the id minus 3105, so 3106 gives icon_laser_fall_1 and 3109
            // gives icon_laser_fall_4.
            string iconName = "icon_laser_fall_" + (itemId - 3105);
            Vector2 seatPosition = Position.GetSeatPositionUI(Position.GetRelativeSeat(seatId));
            icon.sprite = Asset.LoadSprite("atlas_icon", iconName);

            for (int i = 0; i < count; i++)
            {
                GameObject newItem = Copy(i);
                newItem.transform.GetChild(0).Find("icon_laser").GetComponent<Image>().sprite = Asset.LoadSprite("atlas_icon", iconName);
                newItem.SetActive(false);
                // The scatter target lies within about 150 UI units of the fish on each axis; the
                // copy starts at the fish with zero scale, so Show and the scale steps make it pop
                // out.
                Vector2 newPosition = fishPosUI + new Vector2(UnityEngine.Random.Range(-150, 150), UnityEngine.Random.Range(-150, 150));
                newItem.transform.localPosition = fishPosUI;
                newItem.transform.localScale = Vector3.zero;

                // Copies appear 0.05 s apart and hold for (count - i) * 0.1 s, so later copies
                // leave sooner; with count 3, copy 0 heads for the seat at 1.8 s and copy 2 at 1.7
                // s.
                newItem.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime(0.05f * i),
                        GAction.Show(),
                        GAction.Spawn(
                            GAction.Sequence(
                                GAction.ScaleTo(0.5f, 1.15f, 1.15f, 1),
                                GAction.ScaleTo(0.15f, 0.8f, 0.8f, 1)
                            ),
                            GAction.MoveTo(1.5f, newPosition).Ease(EaseType.ExpoOut)
                        ),
                        GAction.DelayTime(count * 0.1f - i * 0.1f),
                        GAction.MoveTo(0.3f, seatPosition).Ease(EaseType.QuadIn),
                        GAction.RemoveSelf()
                    )
                );
            }
            // Children still animating at this point are destroyed with this object; copy 0 ends
            // at 1.8 + 0.1 * count seconds, for example 2.3 s for count 5.
            Destroy(gameObject, 4);
        }
        /// <summary>
        /// Index 0 animates the scene template itself, and later indices are clones parented under
        /// this object.
        /// </summary>
        private GameObject Copy(int i)
        {
            if (i == 0)
            {
                return item;
            }
            return Object.Instantiate(item, this.transform);
        }
        private void DestroySelf()
        {
            Destroy(gameObject);
        }
    }
}
