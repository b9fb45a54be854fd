/*
 * Counts a TextMesh up from zero to gain over 2.5 seconds, rounding the values in between to four
 * leading digits. It then shows the exact value and runs a scale pulse. For the local seat, the
 * gain is credited to the player's gold during that pulse. Start sets tailLenth before the first
 * Update, and ending stops all work after the finish.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectCarrierBallFloatNumber : MonoBehaviour
    {
        [HideInInspector]
        public long gain;
        public TextMesh text;
        public int seatId;

        private float floatNumberTime = 2.5f;

        private float timer = 0;

        private int tailLenth = 10000;
       
        private bool ending = false;

        void Start()
        {
            int gainLenth = gain.ToString().Length;
            // Example: gain 123456 has 6 digits, so tailLenth is 100 and the count shows multiples
            // of 100; gains of four digits or fewer use 1 and are not rounded.
            if (gainLenth > 4)
            {
                tailLenth = (int)Mathf.Pow(10, gainLenth - 4);
            }
            else
            {
                tailLenth = 1;
            }
        }

        void Update()
        {
            if (ending)
            {
                return;
            }
            if (timer >= floatNumberTime)
            {
                text.text = Utils.GetGainNumberString(gain);
                _NumberTextRollingEnd();
                ending = true;
            }
            else
            {
                timer += Time.deltaTime;
                float alpha = timer / floatNumberTime;
                int curtime = (int)Mathf.Lerp(0, this.gain, alpha);

                curtime = (curtime / tailLenth) * tailLenth;

                text.text = Utils.GetGainNumberString(curtime);
            }
        }

        void _NumberTextRollingEnd()
        {
            text.gameObject.RunAction(GAction.Sequence(GAction.ScaleBy(0, 2f, 2), GAction.CallFunc(()=> {
                // Gold is added only for the local seat, between the jump and the shrink of the
                // pulse, so it lands when the number is at its largest.
                if (seatId == Game.seatId)
                {
                    HandlerPlayerProperty.inst.AddGold(gain);
                }
                
            }), GAction.ScaleBy(1f, 0.5f, 0.5f)));
        }
    }
}
