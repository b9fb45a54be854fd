/*
 * Shows a boss round's total on a panel and floats "+amount" pop-ups for gains reported through
 * events. While the object is enabled it listens to three events. Catch events for this bossId and
 * all fake-gold events queue their amount after a 1.2 second delay. Update takes at most one
 * queued amount per 0.1 seconds of accumulated time and turns it into a scaling, fading text copy.
 * StartRolling sets the target total and, after the same 1.2 seconds, shows the panel and counts
 * from preGain to gain over rollingTime, ending with a scale pulse. preGain then holds that total,
 * so the next roll continues from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectBossPanelRoundGain : MonoBehaviour
    {
        [HideInInspector]
        public int seatId;
        [HideInInspector]
        public long gain;
        public int bossId;
        private float floatNumberTime = 1.5f;
        private long preGain = 0;
        private float scoreTimer = 0;
        private bool isRolling = false;
        public TextMesh text;

        public GameObject backgroundPanel;
        public GameObject flashTextGo;
        public Transform root;
        private float ascendTimer = 0;
        private Queue<long> ascendNumbers = new Queue<long>();

        void OnEnable()
        {
            // Each listener added here is removed in OnDisable, so a disabled panel gets no events
            // and re-enabling does not register the handlers twice.
            EventCenter.Listen("inner_skill_explode_fish", OnCatchFish);
			EventCenter.Listen("fake_gold", OnFakeGold);
            EventCenter.Listen("boss_awake", OnEventBossAwake);
		}

        void OnDisable()
        {
            EventCenter.Ignore("inner_skill_explode_fish", OnCatchFish);
			EventCenter.Ignore("fake_gold", OnFakeGold);
            EventCenter.Ignore("boss_awake", OnEventBossAwake);
		}

        void Start()
        {
        }

        private void OnCatchFish(params object[] arr)
        {
            // The payload must hold the boss id as a boxed int at index 8 and the gain at index 4;
            // the cast throws for any other type at index 8.
            int bId = (int)arr[8];
            if (bId != bossId)
            {
                return;
            }

            // Parsing the string form accepts the gain whatever numeric type it was boxed as.
            long gain = long.Parse(arr[4].ToString());
            EnqueueNumber(gain);
        }

		private void OnFakeGold(params object[] arr)
		{
			// Fake gold is not filtered by bossId, so every panel that is listening queues it.
			long gold = long.Parse(arr[0].ToString());
			EnqueueNumber(gold);
		}

        void OnEventBossAwake(params object[] arr)
        {
            int id = (int)arr[0];
            if (id != bossId)
            {
                return;
            }
        }

        void EnqueueNumber(long gold)
		{
            // This 1.2 second delay matches the one in StartRolling, so the pop-ups begin when the
            // panel appears.
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1.2f), GAction.CallFunc(() =>
            {
                ascendNumbers.Enqueue(gold);
            })));
        }

        void FishTextFlash(long gain)
        {
            // The copy starts at scale zero. Over 0.15 s it grows to 1.2, then over 0.6 s it
            // shrinks to 0.8 while moving 32 units up. In parallel it fades out from 0.5 s to 0.75
            // s, the same moment it removes itself.
            GameObject flyText = UnityEngine.Object.Instantiate(flashTextGo, root);
            flyText.GetComponent<TextMesh>().text = "+" + gain.ToString();
            flyText.transform.localScale = new Vector2(0, 0);
            flyText.transform.SetAsLastSibling();
            flyText.RunAction(GAction.Spawn(
                GAction.Sequence(GAction.Show(), GAction.ScaleTo(0.15f, 1.2f, 1.2f), GAction.Spawn(GAction.ScaleTo(0.1f, 0.8f, 0.8f), GAction.MoveBy(0.6f, new Vector2(0f, 32))), GAction.RemoveSelf()),
                GAction.Sequence(GAction.DelayTime(0.5f), GAction.BlendTo(0.25f, 0f))
                ));
        }

        void DealAscendText()
        {
            if (ascendNumbers.Count == 0)
            {
                return;
            }
            // The timer only runs while the queue has items and resets to zero on each pop, so
            // five queued amounts take just over 0.5 s to appear.
            ascendTimer += Time.deltaTime;
            if (ascendTimer > 0.1f)
            {
                ascendTimer = 0;
                long gain = ascendNumbers.Dequeue();
                FishTextFlash(gain);
            }
        }

        void DealScoreText()
        {
            if (!isRolling)
            {
                return;
            }

            if(scoreTimer >= floatNumberTime)
            {
                // At the end the exact gain replaces the interpolated value, and preGain is set so
                // the next StartRolling counts up from this total.
                text.text = Utils.GetGainNumberString(gain);
                _NumberTextRollingEnd();
                isRolling = false;
                preGain = gain;
                scoreTimer = 0;
                
            }
            else
            {
                scoreTimer += Time.deltaTime;
                float timer = scoreTimer / floatNumberTime;
                // Example: preGain 1000, gain 3000, rollingTime 1.5 and scoreTimer 0.75 give a
                // fraction of 0.5 and show 2000.
                long tempNum = (long)Mathf.Lerp(preGain, this.gain, timer);
                text.text = Utils.GetGainNumberString(tempNum);
            }
        }


        void Update()
        {
            DealScoreText();
            DealAscendText();
        }

        public void StartRolling(long gain, float rollingTime)
        {
            // The target is stored at once, but the panel, the text and the counting only start in
            // the delayed callback.
            this.gain = gain;
            floatNumberTime = rollingTime;
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1.2f), GAction.CallFunc(()=> {
                backgroundPanel.SetActive(true);
                text.gameObject.SetActive(true);
                isRolling = true;
            })));
            
            
        }

        public void _NumberTextRollingEnd()
        {
            // The text jumps by a factor of 2 at once, then scales by 0.5 over one second.
            text.gameObject.RunAction(GAction.Sequence(GAction.ScaleBy(0, 2f, 2f), GAction.ScaleBy(1f, 0.5f, 0.5f)));
        }
    }
}
