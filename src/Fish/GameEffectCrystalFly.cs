/*
 * Shows an item icon at ptFrom that waits two seconds, then flies to ptTo while shrinking to half
 * size and removes itself. Start loads the icon sprite from the item config for itemId, places the
 * object at ptFrom and starts the action sequence. Both the move and the shrink take a flight time
 * derived from the distance.
 */
using System;
using UnityEngine;

namespace Fish
{
    public class GameEffectCrystalFly : MonoBehaviour
    {
        [HideInInspector]
        public Vector2 ptFrom;
        [HideInInspector]
        public Vector2 ptTo;
        [HideInInspector]
        public int seatId;
        [HideInInspector]
        public int itemCount;
        [HideInInspector]
        public int itemId = 0;
        [HideInInspector]
        public int evtId;

        public Sprite[] sprites;
        public SpriteRenderer _renderer;

        void Start()
        {
            InitItemIcon();
            gameObject.transform.localPosition = ptFrom;

            // Example: a distance of 999 gives log10(1000) = 3, and 3 / 3.5 is about 0.86 s; equal
            // points give 0, so the icon jumps straight to ptTo.
            float arriveTime = Mathf.Log10(Vector2.Distance(ptFrom, ptTo) + 1) / 3.5f;

            // The move and the scale run together for the same time, and QuadIn makes the icon
            // start slowly and speed up toward ptTo.
            gameObject.RunAction(
                GAction.Sequence(
                    GAction.DelayTime(2f),
                    GAction.Spawn(GAction.MoveTo(arriveTime, ptTo).Ease(EaseType.QuadIn), GAction.ScaleTo(arriveTime, 0.5f, 0.5f)),
                    GAction.RemoveSelf()
                )

            );

        }

        void InitItemIcon()
        {

            Config.Item itemInfo = Config.GetItem(itemId);
            // When the config has no entry for itemId, the renderer keeps whatever sprite the
            // prefab already had.
            if (itemInfo != null)
            {
                Debug.Log("itemInfo.icon" + itemInfo.icon);
                _renderer.sprite = Asset.LoadSprite("atlas_icon", itemInfo.icon);
            }

        }

        Sprite SwitchItemIcon(int itemId)
        {
            switch (itemId)
            {
                case 3111:
                    return sprites[0];
                case 3112:
                    return sprites[1];
                case 3113:
                    return sprites[2];
                case 3114:
                    return sprites[3];
                default:
                    return sprites[0];
            }
        }

        void DropCrystal(Vector2 fromPos, Vector2 desPos)
        {

            float fX = UnityEngine.Random.Range(-1f, 1f);
            float fY = UnityEngine.Random.Range(0f, 1f);

            Vector2 point1 = new Vector2(fromPos.x + fX * 100, fromPos.y + fY * 100);
            Vector2 point2 = new Vector2(point1.x + fX * 40, point1.y + fY * 20);



            Utils.Clamp(ref point1, new Vector2(150, 150), new Vector2(
                Position.uiWidth - 150, Position.uiHeight - 100));
            Utils.Clamp(ref point2, new Vector2(150, 150), new Vector2(
                Position.uiWidth - 150, Position.uiHeight - 100));
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(0.5f),

                 GAction.Show(),
                GAction.CallFunc(() =>
                {
                }),
                GAction.Spawn(
                    GAction.Sequence(
                    GAction.ScaleTo(0.1f, 0.6f, 0.6f),
                     GAction.ScaleTo(0.12f, 1.2f, 1.2f),
                     GAction.ScaleTo(0.1f, 1f, 1f)
                ),
                GAction.Sequence(
                GAction.MoveTo(0.25f, point1),
                GAction.MoveTo(0.1f, point2),
                GAction.DelayTime(2.5f),
                GAction.Spawn(
                    GAction.ScaleTo(0.3f, 0.5f, 0.5f),
                    GAction.Sequence(GAction.MoveTo(0.3f, desPos), GAction.RemoveSelf())
                    )

                )
                ))

                );
        }
    }
}
