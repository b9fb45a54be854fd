/*
 * Shows a turntable reward panel for a fish kill at a given seat. Start positions the panel and
 * counts how many scoresConfig thresholds the weapon-scaled gain reaches. It then fills in the
 * fish name and picks a presentation. With at most one threshold, it shows gold directly, waits 3
 * s, fires evtId and shrinks away. With more, it starts from 90% of the first score and plays the
 * matching animator state. Timed actions then set isRolling, which lets Update roll the number to
 * the next score, and each finished roll advances step. The panel also destroys itself if the
 * player at its seat leaves.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectTurntable : MonoBehaviour
    {
        public Vector2 pt;
        public int weaponMultiple = 1;
        public int fishType;
        public int seatId;
        public long gold;
        public int fishId;
        public int fishResId;
        public int evtId;
        public Text numberText;
        public Text nameText;
        public Animator ani;
        public int[] scoresConfig;
        public int[] scores;
        private bool isRolling;
        private int step;
        private float timer;
        private float floatNumberTime = 1.85f;
        private int tailLenth = 1;
        private uint multiple;
        public int weaponId;

        private void OnEnable()
        {
            // This subscription is paired with Ignore in OnDisable, so the handler is removed
            // whenever the component is disabled or destroyed.
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }

        private void OnEventPlayerLeave(params object[] arr)
        {
            // The second event argument is read as the seat id, and only the panel for that seat
            // is destroyed.
            if ((int)arr[1] != seatId)
            {
                return;
            }
            Destroy(gameObject);
        }

        void Start()
        {
            InitEffect();
            InitData();
            InitNameText();
            // multiple counts the thresholds passed in InitData; it is 0 when none are passed, and
            // that case uses the single path.
            if (multiple <= 1)
            {
                SingleeGain();
            }
            else if (multiple == 2)
            {
                DoubleGain();
            }
            else
            {
                TripleGain();
            }
        }

        private void InitEffect()
        {
            // Seats with a relative index above 2 shift the panel down by 150, and all others
            // shift it up by 150.
            var offsetY = 150;
            var me = Position.GetRelativeSeat(seatId);
            if (me > 2)
            {
                offsetY = -150;
            }
            pt.y += offsetY;
            transform.localPosition = pt;
            // Truncation applies only above six digits. For example, 12345678 has 8 digits, which
            // gives tailLenth 10^4, so rolling values are shown rounded down to multiples of
            // 10000.
            var digitalCount = gold.ToString().Length;
            if (digitalCount > 6)
            {
                tailLenth = (int)Mathf.Pow(10, digitalCount - 4);
            }
            else
            {
                tailLenth = 1;
            }
        }

        private void InitNameText()
        {
            var fishName = Config.Str(Config.GetFish(fishResId).fishName);
            // This fish resource id uses a separate string key instead of the configured fish
            // name.
            if (fishResId == 1601)  // 神兽
            {
                fishName = Config.Str("string_shenshoujiangli");
            }
            nameText.text = fishName;
        }

        private void InitData()
        {
            scores = new int[scoresConfig.Length];
            Config.Weapon weaponCon = null;
            // A weaponId of 0, or one with no config, falls back to the local player's current
            // weapon.
            if (weaponId != 0)
            {
                weaponCon = Config.GetWeapon(weaponId);
                if (weaponCon == null)
                {
                    Debug.LogError("GameEffectTurntable.InitData.configDta == null  weaponId:" + weaponId);
                }
            }
            if (weaponCon == null)
            {
                weaponCon = Config.GetWeapon(Me.weaponId);
            }
            weaponMultiple = weaponCon.multiple;
            // roll divides gold by 0.9, truncates to int, then divides by the weapon multiple. For
            // example, gold 1800 with multiple 10 gives about 200, so thresholds {50, 150, 300}
            // count two and choose DoubleGain.
            var roll = (int)(gold / 0.9f) / weaponMultiple;
            for (int i = 0; i < scores.Length; i++)
            {
                if (multiple >= scores.Length)
                {
                    break;
                }
                // Each score entry is the config threshold times the weapon multiple. Thresholds
                // are counted whenever roll reaches them, in any order.
                scores[i] = weaponMultiple * scoresConfig[i];
                if (roll >= scoresConfig[i])
                {
                    multiple++;
                }
            }
        }

        void SingleeGain()
        {
            // The single path shows gold directly. Update returns early because multiple is at
            // most 1.
            numberText.text = Utils.GetGainNumberString(gold);
            ani.Play("ui_turntable_anim");
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3),
                GAction.CallFunc(() =>
                {
                    EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                    _GoDisappare();
                })
                ));
        }

        void DoubleGain()
        {
            // Integer arithmetic gives the 90% starting value, so a score of 500 shows 450.
            var gold = scores[0] * 9 / 10;
            numberText.text = Utils.GetGainNumberString(gold);
            PlayAnimation();

            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2.5f),
                GAction.CallFunc(() =>
                {
                    // Setting isRolling makes Update count from scores[0] to scores[1] over 1.85
                    // s. Update then clears the flag and increments step.
                    isRolling = true;
                    GameEffect.inst.ScreenShake_1();
                }),
                GAction.DelayTime(4),
                GAction.CallFunc(() =>
                {
                    EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                }),
                GAction.RemoveSelf()
                ));
        }

        void TripleGain()
        {
            var gold = scores[0] * 9 / 10;
            numberText.text = Utils.GetGainNumberString(gold);
            PlayAnimation();

            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2.5f),
                GAction.CallFunc(() =>
                {
                    isRolling = true;
                    GameEffect.inst.ScreenShake_1();
                }),
                GAction.DelayTime(3.5f),
                GAction.CallFunc(() =>
                {
                    // The first roll has finished by this point, because 3.5 s is longer than 1.85
                    // s. Step is now 1, so this second roll goes from scores[1] to scores[2].
                    isRolling = true;
                    GameEffect.inst.ScreenShake_1();
                }),
                GAction.DelayTime(4),
                GAction.CallFunc(() =>
                    {
                        EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                    }),
                GAction.RemoveSelf()
            ));
        }

        void _GoDisappare()
        {
            // The panel is shown, grows to 1.2 over 0.2 s, shrinks to zero over 0.2 s and is then
            // removed.
            gameObject.RunAction(GAction.Sequence
                (GAction.Show(),
                GAction.ScaleTo(0.2f, 1.2f, 1.2f,1),
                GAction.ScaleTo(0.2f, 0, 0,1),
                GAction.RemoveSelf()
                ));
        }

        void Update()
        {
            if (multiple <= 1)
            {
                return;
            }
            if (!isRolling)
            {
                return;
            }
            if (timer > floatNumberTime)
            {
                isRolling = false;
                timer = 0;
                step++;
                return;
            }
            timer += Time.deltaTime;
            var t = timer / floatNumberTime;
            // If there is no score after the current step, the panel is destroyed instead of
            // reading past the end of scores.
            if (step + 2 > scores.Length)
            {
                Destroy(gameObject);
                return;
            }
            // Both endpoints are scaled by 0.9 to match the starting value. For example, scores
            // 500 and 1500 roll from 450 to 1350.
            var n = (int)Mathf.Lerp((int)scores[step] * 0.9f, (int)scores[step + 1] * 0.9f, t);
            n = (int)(n / tailLenth * tailLenth);
            numberText.text = Utils.GetGainNumberString(n);
        }

        void PlayAnimation()
        {
            string name;
            // A multiple above 3 falls back to the single animation, even though TripleGain's
            // timing is still used.
            switch(multiple)
            {
                case 1:
                    name = "ui_turntable_anim";
                    break;
                case 2:
                    name = "ui_turntable_double_anim";
                    break;
                case 3:
                    name = "ui_turntable_triple_anim";
                    break;
                default:
                    name = "ui_turntable_anim";
                    break;
            }
            ani.Play(name);
        }
    }
}
