using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// An item won from a fish or a reward: its icon and count show at ptFrom, then it flies to
    /// ptTo (the seat or the boss panel) and goes.
    /// </summary>
    public class GameEffectItemFly : MonoBehaviour
    {
        [HideInInspector] public Vector2 ptFrom;
        [HideInInspector] public Vector2 ptTo;
        [HideInInspector] public int seatId;
        [HideInInspector] public int itemId;
        [HideInInspector] public int itemCount;

        /// <summary>The item icon.</summary>
        public SpriteRenderer _renderer;
        public Text countText;

        void Start()
        {
            transform.localPosition = ptFrom;
            _renderer.sprite = Asset.LoadSprite("atlas_icon", Config.GetItemIcon(itemId));
            countText.text = "x" + itemCount;
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1f),
                GAction.MoveTo(0.8f, ptTo),
                GAction.RemoveSelf()));
            Audio.PlayEffect("drop_item");
        }
    }
}
