/*
 * Shows a big-win amount counting up from zero to gain over durTime seconds, with a sound, and
 * then removes its own object. Start schedules removal after durTime + 3 seconds, works out the
 * rounding step tailLenth and may play an extra voice clip. Update then advances the timer and
 * rewrites the text on every second frame. Once the timer passes durTime it shows the exact total
 * once, and changeOver stops all further work.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectBigwin : MonoBehaviour
    {
        public long gain = 600000;
        public Text text;
        private int cur_num;

        private float durTime = 2;

        private float alpha;
        private float timer;
        private bool changeOver;
        private int frameCount;
        public int evtId;
        public int boxId;

        private int tailLenth = 1;

        void Start()
        {
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(durTime + 3), GAction.RemoveSelf()));
            Audio.PlayEffect("bigwin", false);

            int gainLenth = gain.ToString().Length;
            if (gainLenth > 4)
            {
                // Rounding keeps the four leading digits while counting: gain 600000 has 6 digits,
                // so tailLenth is 10^2 = 100 and every shown value in between is a multiple of
                // 100.
                tailLenth = (int)Mathf.Pow(10, gainLenth - 4);
            }
            else
            {
                tailLenth = 1;
            }
             

            PlayIdloAudio();
        }

        void PlayIdloAudio()
        {
            if (Game.isLzlAudioOpen)
            {
                int ws = Game.players.me.curWeapon.multiple;
                // This is integer division: with weapon multiple 100, a gain of 100100 gives 1001
                // and plays the clip, while 100099 gives 1000 and does not.
                if (gain / ws > 1000)
                {
                    Audio.PlayEffect("linzhiling_bigwin", false);
                }
            }
        }


        void Update()
        {
            if (changeOver)
            {
                return;
            }

            // Replacing the text with the exact gain here means the rounded value is never the one
            // left on screen.
            if (timer > durTime)
            {
                text.text = Utils.GetGainNumberString(gain);
                changeOver = true;
                return;
            }

            timer += Time.deltaTime;

            frameCount++;
            // frameCount is reset to 0 after each refresh, so the text changes only on every
            // second frame while timer still advances every frame.
            if (frameCount % 2 != 0)
            {
                return;
            }

            alpha = timer / durTime;
            cur_num = (int)Mathf.Lerp(0, gain, alpha);
            // Integer division truncates the low digits, e.g. 123456 with tailLenth 100 becomes
            // 123400.
            cur_num = (cur_num / tailLenth) * tailLenth;

            text.text = Utils.GetGainNumberString(cur_num);
            frameCount = 0;
        }


       

        void scaleFlash()
        {

        }
    }
}
