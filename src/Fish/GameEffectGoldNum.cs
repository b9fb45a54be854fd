using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The gain of a catch shown at the fish, floating up and fading away.
    /// </summary>
    public class GameEffectGoldNum : MonoBehaviour
    {
        [HideInInspector] public Vector2 pt;
        [HideInInspector] public int seatId;
        [HideInInspector] public long gold;

        public Text numberText;

        void Start()
        {
            transform.localPosition = pt;
            numberText.text = Utils.GetGainNumberString(gold);
            gameObject.RunAction(GAction.Sequence(
                GAction.MoveBy(1f, new Vector2(0, 60)),
                GAction.FadeTo(0.3f, 0),
                GAction.RemoveSelf()));
        }
    }
}
