/*
 * Rolls a displayed number through a series of stages. Each stage counts up from the previous
 * target to the next entry of gains over the matching entry of floatNumberTimes. Init must run
 * before Start, because Start sizes the digit truncation from the first target. Update does the
 * counting while startRotate is set. When a stage ends, Update shows the exact value, plays a
 * scale pulse and calls RollingEnd. RollingEnd loads the next stage and restarts the roll after
 * textFlashTime, until step stages have run.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectRollingNumberSection : MonoBehaviour
    {
        public TextMesh text;
        [HideInInspector]
        public int seatId;
        [HideInInspector]
        public int[] gains;
        [HideInInspector]
        public float[] floatNumberTimes;
        private bool startRotate;
        private int step;
        private float timer;
        private float floatNumberTime;
        private float textFlashTime = 0.8f;
        private int tailLenth = 10000;
        private int gain;
        private int preGain;
        private int stepCounter;

        void Start()
        {
            // tailLenth is derived only from the first stage's target. For example, 1234567 has 7
            // digits, which gives 10^3 = 1000, while four digits or fewer give 1.
            var digitalCount = gain.ToString().Length;
            if (digitalCount > 4)
            {
                tailLenth = (int)Mathf.Pow(10, digitalCount - 4);
            }
            else
            {
                tailLenth = 1;
            }
            StartRolling();
        }

        /// <summary>
        /// step is the number of stages to roll; gains and floatNumberTimes need at least one
        /// entry per stage, starting from index 0, which is read here.
        /// </summary>
        public void Init(int[] gains, float[] floatNumberTimes, int step)
        {
            this.gains = gains;
            this.floatNumberTimes = floatNumberTimes;
            this.step = step;
            // The first roll goes from preGain, which starts at 0, up to gains[0].
            gain = gains[0];
            floatNumberTime = floatNumberTimes[0];
        }

        void Update()
        {
            if(!startRotate)
            {
                return;
            }
            // When the stage time is up, the untruncated target is shown, so the last frame is
            // exact.
            if (timer >= floatNumberTime)
            {
                text.text = Utils.GetGainNumberString(gain);
                _NumberTextRollingEnd();

                startRotate = false;
                timer = 0;
                RollingEnd();
                return;
            }
            timer += Time.deltaTime;
            var t = timer / floatNumberTime;
            var n = (int)Mathf.Lerp(preGain, gain, t);
            // Integer division drops the low digits, so with tailLenth 1000 the value 1234567 is
            // shown as 1234000.
            n = (int)(n / tailLenth * tailLenth);
            text.text = Utils.GetGainNumberString(n);
        }

        void RollingEnd()
        {
            stepCounter++;
            // Once stepCounter reaches step, nothing restarts the roll, and the last target stays
            // on screen.
            if (stepCounter >= step)
            {
                return;
            }
            preGain = gain;
            gain = gains[stepCounter];
            floatNumberTime = floatNumberTimes[stepCounter];
            // Invoke looks up the method by its string name, so StartRolling must keep that name.
            Invoke("StartRolling", textFlashTime);
        }

        void StartRolling()
        {
            startRotate = true;
        }

        void _NumberTextRollingEnd()
        {
            var time = textFlashTime;
            // This checks against the last index of gains rather than step. The final stage's
            // pulse lasts 1.6 s instead of 0.8 s.
            if(stepCounter == gains.Length - 1)
            {
                time *= 2;
            }
            // The first action has zero duration and a factor of 2. The second halves the scale
            // over time, so the text ends at its starting scale.
            text.gameObject.RunAction(GAction.Sequence(
                GAction.ScaleBy(0, 2, 2, 1),
                GAction.ScaleBy(time, 0.5f, 0.5f, 1)
                ));
        }
    }
}
