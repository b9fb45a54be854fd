using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The gain of a big catch floating over the caught fish: it follows the fish while the fish
    /// dies, then flies to the seat and goes. scoresConfig are the fish's score steps; the
    /// number shown is the highest step the gain reaches, then the gain itself.
    /// </summary>
    public class GameEffectFloatTurntable : MonoBehaviour
    {
        [HideInInspector] public GameObject fishGo;
        [HideInInspector] public int fishId;
        [HideInInspector] public int seatId;
        [HideInInspector] public long gold;
        [HideInInspector] public Vector2 ptFrom;
        [HideInInspector] public Vector2 ptTo;
        [HideInInspector] public int[] scoresConfig;

        public Text numberText;

        private const float followTime = 3f;
        private float timer;

        void Start()
        {
            transform.localPosition = ptFrom;
            numberText.text = Utils.GetGainNumberString(StepValue());
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(followTime),
                GAction.CallFunc(() => numberText.text = Utils.GetGainNumberString(gold)),
                GAction.MoveTo(0.8f, ptTo),
                GAction.RemoveSelf()));
        }

        /// <summary>
        /// The highest score step (at the seat's weapon multiple) the gain reaches.
        /// </summary>
        long StepValue()
        {
            PlayerInfo player = Game.players != null ? Game.players.Get(seatId) : null;
            int multiple = player != null ? player.curWeapon.multiple : 1;
            long value = gold;
            if (scoresConfig != null)
            {
                foreach (int score in scoresConfig)
                {
                    if ((long)score * multiple <= gold)
                        value = (long)score * multiple;
                }
            }
            return value;
        }

        void Update()
        {
            timer += Time.deltaTime;
            if (timer < followTime && fishGo != null)
                transform.localPosition = Position.View2UI(fishGo.transform.position);
        }
    }
}
