/*
 * Plays the catch sequence for one boss. When a catch event for this fish arrives, it records the
 * seat, weapon and payout, then runs a timed chain of carrier, explosion and screen effects that
 * ends in a combo counter panel. The counter climbs from zero toward totalScore (the payout
 * divided by the weapon multiple) through randomly chosen single, double and burst stages, each of
 * which calls NextStage when it is done, until the counter is close enough for FinalStage to count
 * out the rest and snap to the total. Every counter change retargets a payout number that
 * FixedUpdate rolls toward over two seconds. PlayFinalEffect then requests the fish explosion,
 * ends the boss music and event, shows the big win for the local seat and destroys this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    using static GAction;

    public class GameEffectFish1501 : GameEffectBossBase
    {
        /// <summary>
        /// Handles a catch broadcast: the event type is at 0, the seat at 1, the fish id at 3, the
        /// weapon at 5, the round at 6 and the payout at 7; values at 8, 9 and 11 are read only
        /// when the array is long enough.
        /// </summary>
        protected override void OnEventCatchBoss(params object[] arr)
        {
            int _fishId = (int)arr[3];   //fish id
            // Events for any other fish are ignored and leave this object untouched.
            if (_fishId != fishId)
            {
                return;
            }
            int _evtType = (int)arr[0];
            seatId = (int)arr[1];
            catchWeaponId = (int)arr[5];
            // Shorter arrays leave isCarrierBall, awakeRound and boxId at the values they already
            // hold.
            if (arr.Length > 8)
            {
                isCarrierBall = (bool)arr[8];
            }

            if (arr.Length > 9)
            {
                awakeRound = (int)arr[9];
            }

            if(arr.Length > 11)
            {
                boxId = (int)arr[11];
            }

            // Type 3 starts the whole effect; every other type destroys this effect object right
            // away.
            switch (_evtType)
            {
                case 3:
                    // The round arrives boxed as an int, so it is unboxed to int before the uint
                    // conversion; unboxing straight to uint would throw InvalidCastException.
                    round = (uint)(int)arr[6];
                    // Parsing the string form accepts any boxed numeric type, but text that is not
                    // a valid long throws FormatException.
                    gain = long.Parse(arr[7].ToString());
                    // 请求加分
                    if (seatId == Game.seatId)
                        evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60, gain, 101);  // fly then add score if need

                    // evtId is set above only for the local seat, and it is passed to BigWin when
                    // the sequence ends.
                    BossShake();
                    GameEffect.inst.GoldBigExplode(fishView, 1.0f);
                    Audio.PlayEffect("boss_" + fishView.fishResId + "_shout");
                    // InitData must run before PlayEffect so that totalScore is ready when the
                    // combo stages start about seven seconds later.
                    InitData();
                    PlayEffect();
                    break;
                default:
                    GameObject.Destroy(gameObject);
                    break;
            }
        }


        /// <summary>
        /// Counter target in multiplier units, replaced by InitData; the counter in curScore starts
        /// at 0 and is shown with an x prefix.
        /// </summary>
        private long totalScore = 200;
        private int weaponMultiple = 1;
        private Text scoreText;
        private long curScore = 0;
        /// <summary>
        /// Length in seconds of one payout roll; SetGainRollingNumber sets it to 2 on every
        /// retarget.
        /// </summary>
        private float rollingTime = 1.5f;
        private bool startRollingNumber = false;
        /// <summary>
        /// Set only with the last retarget, so the roll that finishes then ends with the closing
        /// pop of the payout text.
        /// </summary>
        private bool isRollingEnd = false;
        /// <summary>
        /// gainRollingNumber is the payout the current roll heads toward, and preRollingNumber is
        /// the previous target the roll starts from.
        /// </summary>
        private int gainRollingNumber = 0;
        private int preRollingNumber = 0;
        /// <summary>
        /// Roll progress, computed as timer divided by rollingTime; it runs from 0 to just past 1.
        /// </summary>
        private float rollingAlpha = 0;
        private float timer = 0f;
        private bool isPlayMultipleCombo = false;
        private bool killFengHuangPlayerExit = false;

        /// <summary>
        /// Converts the payout back to multiplier units with integer division. For example, gain
        /// 25000 with weapon multiple 100 gives totalScore 250. The multiple must be non-zero, or
        /// the long division throws.
        /// </summary>
        private void InitData()
        {
            weaponMultiple = Config.GetWeapon(catchWeaponId).multiple;
            totalScore = gain / weaponMultiple;
        }

        /// <summary>
        /// Runs the opening timeline on this object: carrier and score panel at 1.5 s, an explosion
        /// prefab at 4.0 s, the screen effect, shake and carrier removal at 5.5 s, and the combo
        /// panel at 7.0 s.
        /// </summary>
        private void PlayEffect()
        {
            // The fish position is read now, at catch time, and captured by the closure that uses
            // it 1.5 s later.
            Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);

            gameObject.RunAction(Sequence(
                DelayTime(1.5f),
                CallFunc(() =>
                {
                    _CarrierEffect(fishPos);
                    _CarrierBallPanel();

                }),
                DelayTime(2.5f),
                CallFunc(() =>
                {
                    Asset.LoadPrefab(this.transform, "effect", "effect_explode_fh");
                }),
                DelayTime(1.5f),
                CallFunc(() =>
                {
                    PlayScreenEffect();
                    GameEffect.inst.ScreenShakeCustomize(2.0f, 0.08f);
                    // The carrier can be absent if its prefab failed to load in _CarrierEffect.
                    if (carrierGo)
                        UnityEngine.Object.Destroy(carrierGo);
                }),
                DelayTime(1.5f),
                CallFunc(() =>
                {
                    PlayComboEffect();
                })
                ));

            
        }

        public GameObject ComboPanel;
        private ParticleSystem comboEffect;
        private ParticleSystem.EmissionModule comboEffectEmissionModule;
        private GameObject comboTextEffect;
        /// <summary>
        /// Builds the combo panel hidden at zero scale and pops it in after 0.4 s. It then calls
        /// NextStage, which starts the stage loop, and 0.2 s later it reveals the gain text mask
        /// that _CarrierBallPanel hid.
        /// </summary>
        private void PlayComboEffect()
        {
            ComboPanel = Asset.LoadPrefab(this.transform, "effect", "1501_combo");
            
            ComboPanel.transform.localScale = Vector3.zero;
            ComboPanel.SetActive(false);
            ComboPanel.RunAction(Sequence(
                DelayTime(0.4f),
                Show(),
                ScaleTo(0.1f, 1.1f, 1.1f, 1.1f),
                ScaleTo(0.1f / 3, 1f, 1f, 1f),
                CallFunc(() => { 
                    NextStage();
                }),
                DelayTime(0.2f),
                CallFunc(()=> {
                    if(gainTextMask != null)
                    {
                        gainTextMask.SetActive(true);
                    }
                })
                ));
            // These references are assigned right after the sequence is queued, well before its
            // first callback runs at 0.4 s, so NextStage and the stages can use them.
            scoreText = ComboPanel.GetComponentInChildren<Text>(true);
            // Particle system from the first child of a separately loaded prefab; its emission
            // module handle is kept so that stages can change the emission rate.
            comboEffect = Asset.LoadPrefab<Transform>(this.transform, "effect", "effect_prefab_fh").GetChild(0).GetComponentInChildren<ParticleSystem>();
            comboEffectEmissionModule = comboEffect.emission;
            // Lightning overlay, switched on by NextStage once the counter reaches 300.
            comboTextEffect = ComboPanel.transform.Find("lightning").gameObject;

            Audio.PlayEffect("boss_1501_bonus_single");
            
        }

        /// <summary>
        /// Closing timeline started by FinalStage, 13 s long: heavy shake and particle removal at
        /// 2.0 s, the fish explosion request at 3.5 s, the last payout roll at 5.0 s, music end,
        /// panel recovery and the boss_end event at 8.5 s, removal of the screen effect and combo
        /// panel at 10.0 s, and at 13.0 s the big win for the local seat and destruction of this
        /// object.
        /// </summary>
        private void PlayFinalEffect()
        {
            Asset.LoadPrefab(this.transform, "effect", "effect_explode_fh01");

            gameObject.RunAction(Sequence(
                DelayTime(2.0f),
                CallFunc(() =>
                {
                    GameEffect.inst.ScreenShakeCustomize(4.0f, 0.1f);
                    // Destroys the particle system component, not its game object.
                    GameObject.Destroy(comboEffect);
                }),
                DelayTime(1.5f),
                CallFunc(() =>
                {
                    _CaleExplodeFish();
                }),
                DelayTime(1.5f),
                CallFunc(()=> {
                    // The roll target comes from curScore at this moment. Once FinalStage has
                    // snapped curScore to totalScore, the target equals gain exactly, and
                    // isRollingEnd makes this roll end with the text pop.
                    SetGainRollingNumber();
                    isRollingEnd = true;
                }),
                DelayTime(3.5f),
                CallFunc(() =>
                {
                    _PanelRecovery();
                    BGMusicEnd();
                    EventCenter.Trigger("boss_end", new object[] { fishId, fishResId });
                }),
                DelayTime(1.5f),
                CallFunc(() =>
                {
                    DisPlayScreenEffect();
                    GameObject.Destroy(ComboPanel);
                }),
                DelayTime(3.0f),
                CallFunc(() =>
                {
                    if (seatId == Game.seatId)
                    {
                        GameEffect.inst.BigWin(gain, evtId, boxId);
                    }
                    GameObject.Destroy(gameObject);
                })

                ));
        }

        /// <summary>
        /// One counting step: adds a tier-based amount from GetSingleComboMultiple and pops the
        /// panel. After randomized shrink and hold times, it hands control to NextStage together
        /// with a gold burst and a payout retarget.
        /// </summary>
        private void SingleStage()
        {
            int multiple = GetSingleComboMultiple();
            float minSizeTime = UnityEngine.Random.Range(0.1f, 0.2f);
            float delayMaxSizeTime = UnityEngine.Random.Range(1.0f/15, 1.0f / 6);
            this.maxSize = new Vector3(1.15f, 1.15f, 1.15f);
            // When the next count is a multiple of 100 (the counter is at 99, 199 and so on), the
            // pop grows to 1.5 and the shrink slows to two thirds of a second.
            if ((curScore + 1) % 100 == 0)
            {
                minSizeTime = (1.0f / 1.5f);
                delayMaxSizeTime = 1.0f / 15;
                this.maxSize = new Vector3(1.5f, 1.5f, 1.5f);
            }
            ComboPanel.RunAction(Sequence(
                ScaleTo(1.0f / 30, maxSize.x, maxSize.y, maxSize.z),
                ScaleTo(minSizeTime, minSize.x, minSize.y, minSize.z),
                DelayTime(delayMaxSizeTime),
                CallFunc(()=> {
                    NextStage();
                    FakeGoldFly();
                    SetGainRollingNumber();
                })
                ));

            // The score is increased right after the sequence is queued, so the delayed callback
            // already sees the new value.
            curScore += multiple;
            scoreText.text = "x" + curScore.ToString();

            // Sets emission back to the normal rate after a MultipleStage raised it to 12.
            comboEffectEmissionModule.rateOverTime = 4.0f;

            
        }

        /// <summary>
        /// Counts up by one, two or three times (the int Random.Range excludes its upper bound),
        /// then calls NextStage.
        /// </summary>
        private void DoubleStage()
        {
            int times = UnityEngine.Random.Range(2, 4);

            float delayMinSizeTime = 0.1f;
            if ((curScore + 1) % 100 == 0)
            {
                delayMinSizeTime = (1.0f / 1.5f);
                this.maxSize = new Vector3(1.5f, 1.5f, 1.5f);
            }
            // Spawn runs the pulse and the callback together, so each repeat increments the
            // counter at its start.
            ComboPanel.RunAction(Sequence(
                Repeat(Spawn(
                    Sequence(
                        ScaleTo(1.0f / 30, 1.1f, 1.1f, 1.1f),
                        ScaleTo(delayMinSizeTime, 1.0f, 1.0f, 1.0f)
                        ),
                    CallFunc(() =>
                    {
                        curScore++;
                        scoreText.text = "x" + curScore;
                        FakeGoldFly();
                        SetGainRollingNumber();
                    })), (uint)times),
                CallFunc(() =>
                {
                    NextStage();
                })
                ));

            comboEffectEmissionModule.rateOverTime = 4.0f;
        }

        /// <summary>
        /// Burst stage: six single increments, then the panel jumps to 1.5 and pulses 19 to 29
        /// times, each pulse adding GetComboMultiple with a screen shake. The panel then settles to
        /// 1.0 over 0.5 s before NextStage. With totalScore 350 the stage adds 6 plus 19 to 29
        /// times 2, so 44 to 64.
        /// </summary>
        private void MultipleStage()
        {
            int times = UnityEngine.Random.Range(19, 30);
            int multipleCounter = 1;    //连续combo次数
            ComboPanel.RunAction(Sequence(
                Repeat(Spawn(
                    Sequence(
                        ScaleTo(1.0f / 15, 1.1f, 1.1f, 1.1f),
                        ScaleTo(1.0f / 6, 1.0f, 1.0f, 1.0f)
                        ),
                    CallFunc(() =>
                    {
                        curScore++;
                        scoreText.text = "x" + curScore;
                        FakeGoldFly();
                        SetGainRollingNumber();
                    })), 6),
                CallFunc(()=> {
                    // Triples the particle emission for the burst; SingleStage and DoubleStage set
                    // it back to 4.
                    comboEffectEmissionModule.rateOverTime = 12f;
                }),
                ScaleTo(1.0f / 30, 1.5f, 1.5f, 1.5f),
                Repeat(Spawn(
                    Sequence(
                        ScaleBy(1.0f / 30, 1.1f, 1.1f, 1.1f),
                        ScaleBy(1.0f / 15, 0.912f, 0.912f, 0.912f)
                        ),
                    CallFunc(() =>
                    {
                        curScore += GetComboMultiple();
                        scoreText.text = "x" + curScore;
                        FakeGoldFly();
                        ScreenShake();
                        SetGainRollingNumber();
                        multipleCounter++;
                    })), (uint)times),
                ScaleTo(0.5f, 1.0f, 1.0f, 1.0f),
                CallFunc(() =>
                {
                    // Swaps the burst loop started by PlaySmallExplodeEffect back to the
                    // single-count sound.
                    Audio.StopEffect("boss_1501_bonus");
                    Audio.PlayEffect("boss_1501_bonus_single");
                    NextStage();
                })
                ));

            PlaySmallExplodeEffect();
        }

        private Vector3 maxSize = new Vector3(1.1f, 1.1f, 1.1f);
        private Vector3 minSize = new Vector3(1.0f, 1.0f, 1.0f);
        
        /// <summary>
        /// Runs after each stage and forms the loop that drives the counter. Once curScore reaches
        /// totalScore minus GetFinalMultiple, it enters FinalStage. For example, totalScore 250
        /// gives a final multiple of 60, so the threshold is 190.
        /// </summary>
        private void NextStage()
        {
            if(curScore >= 300 && !comboTextEffect.activeSelf)
            {
                comboTextEffect.SetActive(true);
            }
            // A small total can meet this at zero: totalScore 20 gives a threshold of 20 - 30 =
            // -10, so counting goes straight to FinalStage.
            if (curScore >= totalScore - GetFinalMultiple())
            {
                FinalStage();
                return;
            }

            if (this.isPlayMultipleCombo)
            {
                return;
            }

            float multipleComboProbability = 0.15f;
            float doubleComboProbability = 0.4f;

            // One draw picks the stage: below 0.15 with a counter of at least 15 gives
            // MultipleStage, otherwise below 0.4 gives DoubleStage, and anything else gives
            // SingleStage. From a counter of 15 the odds are 15%, 25% and 60%; before that they
            // are 40% and 60%.
            float randomNumber = UnityEngine.Random.Range(0f, 1f);

            if (randomNumber < multipleComboProbability
                && curScore >= 15)
            {
                MultipleStage();
            }
            else if (randomNumber < doubleComboProbability)
            {
                DoubleStage();
            }
            else
            {
                SingleStage();
            }

            
        }

        /// <summary>
        /// Counts out the remainder after 2.4 s in steps of GetFinalMultiple / 30 (1, 2, 2 or 3 by
        /// tier), then sets the counter to exactly totalScore. It does not call NextStage, so the
        /// stage loop ends here and PlayFinalEffect runs the rest.
        /// </summary>
        private void FinalStage()
        {
            PlayFinalEffect();

            int step = (int)GetFinalMultiple() / 30;

            // For example, remaining 60 with step 2 gives 29 pulses. A remaining count that is
            // zero or negative gives no pulses, and the counter is snapped to the total.
            long interval = Math.Max(0L, (totalScore - curScore) / step - 1L);

            // Each pulse scales by 1.1 and then by 0.912, a net factor of about 1.003, so the
            // panel stays near the 1.3 it jumped to.
            ComboPanel.RunAction(Sequence(
                DelayTime(2.4f),
                ScaleTo(1.0f / 30, 1.3f, 1.3f, 1.3f),
                Repeat(Spawn(
                    Sequence(
                        ScaleBy(1.0f / 30, 1.1f, 1.1f, 1.1f),
                        ScaleBy(1.0f / 30, 0.912f, 0.912f, 0.912f)
                        ),
                    CallFunc(() =>
                    {
                        curScore += step;
                        scoreText.text = "x" + curScore;
                        FakeGoldFly();
                        ScreenShake();
                        SetGainRollingNumber();
                    })), (uint)interval),
                ScaleTo(1.0f / 30, 2.5f, 2.5f, 2.5f),
                CallFunc(()=>
                {
                    scoreText.text = "x" + totalScore;
                    curScore = totalScore;
                    Audio.StopEffect("boss_1501_bonus_last");
                }),
                DelayTime(1.0f / 15),
                ScaleTo(1.2f, 1.0f, 1.0f, 1.0f),
                DelayTime(1.0f),
                CallFunc(()=> {
                    
                })
                ));
            // The final loop replaces both the burst and single sounds; it is stopped when the
            // counter is snapped.
            Audio.StopEffect("boss_1501_bonus");
            Audio.StopEffect("boss_1501_bonus_single");
            Audio.PlayEffect("boss_1501_bonus_last");
            
        }

        /// <summary>
        /// Starts the burst loop sound and shows one of three explosion prefabs picked at random;
        /// type 1 also gets a random z rotation from 0 to 359. The prefab is removed after 1.5 s,
        /// and a second explosion then appears and lasts 3 s.
        /// </summary>
        private void PlaySmallExplodeEffect()
        {
            Audio.StopEffect("boss_1501_bonus_single");
            Audio.PlayEffect("boss_1501_bonus");
            int randomType = UnityEngine.Random.Range(1, 4);
            GameObject smallExplode = Asset.LoadPrefab(this.transform, "effect", "effect_prefab_fh00_" + randomType);
            if (randomType == 1)
            {
                float z = UnityEngine.Random.Range(0, 360);
                smallExplode.transform.localEulerAngles = new Vector3(0, 0, z);
            }
            
            GameObject.Destroy(smallExplode, 1.5f);
            gameObject.RunAction(Sequence(
                DelayTime(1.5f),
                CallFunc(()=> {
                    
                    GameObject smallExplode2 = Asset.LoadPrefab(this.transform, "effect", "effect_explode_fh00_1");
                    GameObject.Destroy(smallExplode2, 3.0f);
                })
                ));
        }

        /// <summary>
        /// Only the client of the catching seat, or the client owning that seat's robot, sends the
        /// explosion request; every other client returns here without sending anything.
        /// </summary>
        protected override void _CaleExplodeFish()
        {
            if (Game.seatId != seatId && !RobotModel.isMyRobot(seatId))
                return;

            // Collects fish ids spread around the UI origin and sends them through NetSender with
            // this boss id and the seat.
            List<int> fishIds = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10, 2);
            NetSender.PloenixExplode(fishId, fishIds, seatId);

            if (Game.isLzlAudioOpen && roundCounter == 5)
            {
                Audio.PlayEffect("linzhiling_bosslast");
            }
        }

        /// <summary>
        /// Round events are not acted on here, and the base handler is not called.
        /// </summary>
        protected override void OnEventBossRound(params object[] arrs)
        {
            int _evtType = (int)arrs[0];
        }

        /// <summary>
        /// Loads the payout panel for this boss's resource id, moves it and all its descendants to
        /// the UI layer, places it at the boss score panel position and fades it in over 1 s. It is
        /// moved to the first place in sibling order. The gainText and gainTextMask found here are
        /// used by the payout roll and by PlayComboEffect.
        /// </summary>
        protected override void _CarrierBallPanel()
        {
            carrierBallPanel = Asset.LoadPrefab(this.transform, "effect", "panel_" + fishView.fishResId);
            if(carrierBallPanel == null)
            {
                return;
            }
            Vector2 pos = Position.GetBossScorePanelPositionUI();
            foreach (Transform transform in carrierBallPanel.GetComponentsInChildren<Transform>())
            {
                transform.gameObject.layer = LayerMask.NameToLayer("UI");
            }
            carrierBallPanel.transform.localPosition = pos;
            // Kept inactive until the sequence has set its alpha to 0 and then shows it.
            carrierBallPanel.SetActive(false);
            carrierBallPanel.RunAction(Sequence(
                BlendTo(0, 0),
                Show(),
                BlendTo(1, 1)
                ));
            
            carrierBallPanel.transform.SetAsFirstSibling();
            gainText = carrierBallPanel.GetComponentInChildren<TextMesh>(true);
            gainTextMask = carrierBallPanel.transform.Find("mask").gameObject;
            if(gainTextMask != null)
            {
                gainTextMask.SetActive(false);
            }
        }

        private TextMesh gainText;
        private GameObject gainTextMask;
        /// <summary>
        /// Retargets the payout roll to the counter's share of gain. For example, curScore 100 of
        /// totalScore 250 with gain 25000 gives 10000. The new roll starts from the previous target
        /// rather than from the number currently shown, and the 2 s timer restarts.
        /// </summary>
        private void SetGainRollingNumber()
        {
            startRollingNumber = true;
            timer = 0;
            rollingAlpha = 0;
            preRollingNumber = gainRollingNumber;
            gainRollingNumber = Mathf.RoundToInt((float)curScore / totalScore * gain);

            rollingTime = 2f;
        }
        /// <summary>
        /// Called on each physics step, where Time.deltaTime returns the fixed step. Mathf.Lerp
        /// clamps alpha to 1, so the step that crosses 1 shows the exact target and the next step
        /// stops the roll.
        /// </summary>
        private void SetGainRollingText()
        {
            if (!startRollingNumber)
            {
                return;
            }

            if (rollingAlpha > 1.0f)
            {
                if(isRollingEnd)
                {
                    _NumberTextRollingEnd();
                }
                    
                startRollingNumber = false;

                return;
            }

            timer += Time.deltaTime;
            rollingAlpha = timer / rollingTime;
            int currentNumber = Mathf.RoundToInt(Mathf.Lerp((float)preRollingNumber, (float)gainRollingNumber, rollingAlpha));
            
            gainText.text = Utils.GetGainNumberString(currentNumber);
        }

        /// <summary>
        /// Scales the payout text by 2 at once and then by 0.5 over 1.5 s, a pop that ends at its
        /// starting size.
        /// </summary>
        private void _NumberTextRollingEnd()
        {
            gainText.gameObject.RunAction(Sequence(
                ScaleBy(0, 2, 2, 1),
                ScaleBy(1.5f, 0.5f, 0.5f, 1)
                ));
        }

        private void FixedUpdate()
        {
            SetGainRollingText();
        }

        /// <summary>
        /// Light shake shared by each pulse in MultipleStage and FinalStage.
        /// </summary>
        private void ScreenShake()
        {
            GameEffect.inst.ScreenShakeCustomize(3.0f, 0.05f);
        }

        /// <summary>
        /// Amount added per SingleStage step, by tier of totalScore: 1 below 200, 1 or 2 from 200
        /// to 299, 2 or 3 from 300 to 399, and 3 or 4 from 400; the int Random.Range excludes its
        /// upper bound.
        /// </summary>
        private int GetSingleComboMultiple()
        {
            int multiple = 1;
            if(totalScore < 200)
            {
                multiple = 1;
            }
            else if(totalScore >= 200 && totalScore < 300)
            {
                multiple = UnityEngine.Random.Range(1, 3);
            }
            else if(totalScore >= 300 && totalScore < 400)
            {
                multiple = UnityEngine.Random.Range(2, 4);
            }else
            {
                multiple = UnityEngine.Random.Range(3, 5);
            }

            return multiple;
        }

        /// <summary>
        /// Amount per burst pulse in MultipleStage. Because the int Random.Range excludes the upper
        /// bound, Range(1, 2) is always 1 and Range(2, 3) is always 2, so totals below 300 add 1
        /// and totals from 300 add 2.
        /// </summary>
        private int GetComboMultiple()
        {
            int multiple = 1;
            if (totalScore < 200)
            {
                multiple = 1;
            }
            else if (totalScore >= 200 && totalScore < 300)
            {
                multiple = UnityEngine.Random.Range(1, 2);
            }
            else if (totalScore >= 300 && totalScore < 400)
            {
                multiple = 2;
            }
            else
            {
                multiple = UnityEngine.Random.Range(2, 3);
            }

            return multiple;
        }

        

        /// <summary>
        /// Width of the final stretch: 30 below 200, 60 from 200 to 399, and 90 from 400. NextStage
        /// enters FinalStage when the counter is within this many of totalScore, and FinalStage
        /// divides it by 30 to get its step.
        /// </summary>
        private int GetFinalMultiple()
        {
            int multiple = 1;
            if(totalScore < 200)
            {
                multiple = 30;
            }
            else if(totalScore >= 200 && totalScore < 300)
            {
                multiple = 60;
            }
            else if(totalScore >= 300 && totalScore < 400)
            {
                multiple = 60;
            }else
            {
                multiple = 90;
            }

            return multiple;
        }

        /// <summary>
        /// Only counter values divisible by 3 spawn a burst, so larger increments can skip some.
        /// The burst appears at a random position within 568 by 320 of the centre, shows the weapon
        /// multiple times 1 to 3, and removes itself after about 1.6 s.
        /// </summary>
        private void FakeGoldFly()
        {
            if (curScore % 3 != 0)
            {
                return;
            }
            float x = UnityEngine.Random.Range(-568, 568);
            float y = UnityEngine.Random.Range(-320, 320);
            int randomMul = UnityEngine.Random.Range(1, 4);
            GameObject golds = Asset.LoadPrefab(this.transform, "effect", "1501_fakegold");
            golds.transform.localPosition = new Vector3(x, y);
            golds.transform.localScale = Vector3.zero;
            golds.GetComponentInChildren<TextMesh>().text = (weaponMultiple * randomMul).ToString();
            golds.RunAction(Sequence(
                ScaleTo(1.0f / 6, 1.5f, 1.5f, 1).Ease(EaseType.QuadOut),
                DelayTime(1.0f / 30),
                ScaleTo(0.1f, 1.0f, 1.0f, 1.0f),
                DelayTime(1.0f),
                ScaleTo(0.1f, 1.2f, 1.2f, 1.0f),
                ScaleTo(0.2f, 0f, 0f, 1.0f),
                RemoveSelf()));
        }

        /// <summary>
        /// Drops the carrier in at the fish position as limited by _CarrierEffectPositionRestrcit.
        /// A drop ray appears there at once, the carrier grows from zero scale after about 1.13 s,
        /// the music switches about 0.67 s after that, and the carrier then moves to (0, 0, -400)
        /// over 1 s. This motion ends about 3 s in, before PlayEffect destroys the carrier 4 s
        /// after this call.
        /// </summary>
        protected override void _CarrierEffect(UnityEngine.Vector2 _fishPos)
        {
            Vector3 fishStartPos = new Vector3(_fishPos.x, _fishPos.y, 0);
            Vector3 carrierEndPos = new Vector3(0, 0, -400);

            carrierGo = Asset.LoadPrefab(this.transform, "effect", this.carrierPrefab);
            
            // Without the carrier, the drop ray, the music switch and the carrier sound are all
            // skipped.
            if (carrierGo == null)
            {
                UnityEngine.Debug.LogWarning("carrierGo == null :" + this.fishId);
                return;
            }
            this.carrierAni = carrierGo.GetComponentInChildren<UnityEngine.Animator>();
            // A missing animator is only logged, and carrierAni stays null.
            if (carrierAni == null)
            {
                UnityEngine.Debug.LogWarning("carrierGo.animator == null");
            }
            

            Vector3 fishPosRestrcit = _CarrierEffectPositionRestrcit(fishStartPos);
            this.carrierGo.transform.localPosition = fishPosRestrcit;
            this.carrierGo.transform.localScale = Vector3.zero;

            carrierGo.RunAction(Sequence(
                CallFunc(()=> {
                    GameObject dropray = Asset.LoadPrefab(this.transform, "effect", "drop_ray");
                    if (dropray == null)
                    {
                        UnityEngine.Debug.LogWarning("drop_ray == null : " + fishId);
                        return;
                    }

                    dropray.transform.localPosition = fishPosRestrcit;
                }),
                DelayTime(1.0f / 15 * (15 + 2)),
                ScaleTo(0.2f, 1.0f, 1.0f, 1.0f),
                DelayTime(1.0f / 15 * 10),
                CallFunc(()=> {
                    EventCenter.Trigger("special_game_music_end", new object[] { "bg_boss_coming", "" });
                    EventCenter.Trigger("special_game_music_begin", new object[] { "boss_event_start" });
                }),
                MoveTo(1.0f, carrierEndPos).Ease(EaseType.CubicOut)));
            
            Audio.PlayEffect("boss_" + fishView.fishResId + "_carrier");
        }
    }
}
