/*
 * Plays the death sequence for boss fish 1512 when a catch event for it reports kill result 3. It
 * moves the boss view under this object and plays its die animation. A timed action chain then may
 * add a special death, shows a turntable prize counter, triggers the big-win display for the local
 * seat and may send a share request. OnEventCatchBoss must run first, because it fills seatId,
 * gain, evtId and boxId, which the chain reads later. Once TurntableEffect has set isRolling,
 * gainText and tailLenth, Update rolls the turntable text from 0 up to gain over rollingTimer
 * seconds. Any other kill result destroys this object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectFish1512 : GameEffectBossBase
    {
        /// <summary>
        /// Assigned in InitEffect from the boss view's animatorBone, so it drives the view's own
        /// die animations.
        /// </summary>
        public Animator animator;

        /// <summary>
        /// Set only in InitEffect, so CannonEffect does nothing until a kill result of 3 has been
        /// handled.
        /// </summary>
        FishView1512 fishView1512;

        /// <summary>
        /// Raised by TurntableEffect and cleared by DealScoreText once the exact gain is on screen;
        /// while false, Update does nothing.
        /// </summary>
        bool isRolling=false;
        Text gainText;
        /// <summary>
        /// Seconds elapsed in the roll, compared against rollingTimer, the roll's total length.
        /// </summary>
        float timer = 0;
        private float rollingTimer = 3.0f;

        /// <summary>
        /// Rounding step for the rolling number, a power of ten that keeps only the leading four
        /// digits changing. For a gain of 1234567 (7 digits) it is 1000.
        /// </summary>
        int tailLenth = 0;
        // Use this for initialization
        void Start()
        {
            this.Init();
        }

        protected override void OnEventCatchBoss(params object[] arr)
        {
            // arr[3] carries the fish id, so events for other bosses are ignored before any field
            // is touched.
            if ((int)arr[3] != fishId) 
            {
                return;
            }
                
            var killResult = (int)arr[0]; //0表示击杀single小鱼game,1表示死亡，2表示未击碎，3表示游戏结束
            seatId = (int)arr[1];
            catchWeaponId = (int)arr[5];

            // The box id is an optional trailing entry and is read only when the array holds more
            // than 11 items.
            if(arr.Length > 11)
            {
                boxId = (int)arr[11];
            }
            if (killResult == 3)
            {
                // Parsing the string form accepts whatever integer type was boxed into arr[7].
                gain = long.Parse(arr[7].ToString());

                if (seatId == Game.seatId)
                {
                    // Only the local player's seat registers the property event. The evtId kept
                    // here is later handed to BigWin.
                    evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(30, gain, CommonData.EM_CHANGE_TYPE.AWARD_GAME_EFFECT_EVENT);
                }
                    
                Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", true, this.gameObject);
                
                this.InitEffect();
                
            }
            else
            {
                // Unity defers Destroy to the end of the frame, so the drop-list check below still
                // runs.
                Destroy(this.gameObject);
            } 

            var datas = (System.Collections.Generic.List<MsgCommonItem>)arr[4];
            if (datas == null)
                return;
            for (int i = 0; i < datas.Count; i++)
            {
                // Each item with id 3550 starts its own cannon effect, so duplicate entries play
                // several.
                if (datas[i].itemId == 3550)
                {
                    CannonEffect();
                }
            }
        }
        /// <summary>
        /// Creates a cannon prefab at the boss position, pops it in, waits, then flies it to the
        /// catching seat's battery and removes it.
        /// </summary>
        private void CannonEffect()
        {
            // The battery position is looked up by the seat relative to the local player.
            var hitPos = Position.GetBatteryPositionUI(Position.GetRelativeSeat(seatId));
            if (fishView1512 == null)
                return;
            var distance = Vector2.Distance(fishView1512.transform.localPosition, hitPos);
            // Travel time grows with distance at 300 units per second; a distance of 600 takes 2
            // s.
            var occurAnimTime = ((float)distance/300f);

            var effect = Asset.LoadPrefab(transform, "effect", "caishen_cannon",true);

            effect.transform.localPosition = fishView1512.transform.localPosition;
            effect.transform.localScale = Vector3.zero;
            // The effect grows to 1.2 over 0.5 s and settles to 1 over 0.1 s. It then waits 1.75
            // s, so it leaves 2.35 s after starting.
            effect.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.5f, 1.2f, 1.2f, 1f),
                GAction.ScaleTo(0.1f, 1f, 1f, 1f),
                GAction.DelayTime(1.75f),
                GAction.MoveTo(occurAnimTime, hitPos).Ease(EaseType.CubicOut),
                GAction.RemoveSelf()
               
             ));
        }

        private void InitEffect() 
        {
            fishView1512 = (FishView1512)GameView.inst.GetFishByFishId(fishId);
            // Keeping the world position while reparenting leaves the boss where it was on screen;
            // the chain below destroys it explicitly.
            fishView1512.transform.SetParent(this.transform, true);
            this.animator = this.fishView1512.animatorBone;
            GameEffect.inst.GoldBigExplode(fishView1512, 0f);
            animator.CrossFade("Die", 0.2f);
            this.animator.speed = 1f;

            // A boss whose value has reached maxValue gets the longer branch. Its delays add up:
            // SpecialDie at 2 s, the second die prefab at 5 s, view destroyed and turntable at 9
            // s, BigWin at 15 s, share check at 21 s.
            if(fishView1512.value >= fishView1512.maxValue)
            {
                
                this.gameObject.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime(2f),
                        GAction.CallFunc(
                            delegate
                            {
                                SpecialDie();
                            }
                            ),
                        GAction.DelayTime(3f),
                        GAction.CallFunc(
                            delegate
                            {
                                Asset.LoadPrefab(transform, "effect", "caishen_die_02", true);
                            }
                            ),
                       GAction.DelayTime(4f),
                       GAction.CallFunc(
                           delegate
                           {
                               Destroy(this.fishView1512.gameObject);
                               this.TurntableEffect();
                           }
                           ),
                       GAction.DelayTime(6f),
                       GAction.CallFunc(
                           delegate
                           {
                               if (seatId == Game.seatId)
                               {
                                   GameEffect.inst.BigWin(gain, evtId, boxId);
                               }                               
                           }
                           ),
                       GAction.DelayTime(6f),
                       GAction.CallFunc(
                           delegate{
                               // The share request is sent only for the local seat, and only when
                               // the boss value is at least the miniCaiShen threshold.
                               if (fishView1512.value >= ShareMgr.inst.miniCaiShen && seatId == Game.seatId)
                               {
                                   ShareMgr.inst.gainChip = (long)gain;
                                   ShareMgr.inst.bossId = 1512;
                                   NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[2],1512);
                               }                              
                           }),
                       GAction.RemoveSelf()
                        )
                    );
            }
            else
            {
                // The shorter branch destroys the view and shows the turntable at 2.5 s, runs
                // BigWin at 10.5 s and the share check at 16.5 s.
                this.gameObject.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime(2.5f),
                        GAction.CallFunc(
                            delegate
                            {
                                Destroy(this.fishView1512.gameObject);
                                this.TurntableEffect();
                            }
                            ),
                       GAction.DelayTime(8f),
                       GAction.CallFunc(
                           delegate
                           {
                               if (seatId == Game.seatId)
                               {
                                   GameEffect.inst.BigWin(gain, evtId, boxId);
                               }                               
                           }
                           ),
                       GAction.DelayTime(6f),
                       GAction.CallFunc(
                           delegate{
                               if (fishView1512.value >= ShareMgr.inst.miniCaiShen && seatId == Game.seatId)
                               {
                                   ShareMgr.inst.gainChip = (long)gain;
                                   ShareMgr.inst.bossId = 1512;
                                   NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[2], 1512);
                               }                              
                           }
                           ),
                       GAction.RemoveSelf()
                        )
                    );
            }
        }

        /// <summary>
        /// Pulls the boss to z -200 inside this object, plays Die2 and hides the panel renderer's
        /// parent. It then puts the view and every descendant on the Effect layer.
        /// </summary>
        private void SpecialDie() 
        {

            fishView1512.transform.localPosition = new Vector3(0, 0, -200f);

            animator.Play("Die2");

            this.animator.speed = 1f;
            fishView1512.panelRenderer.transform.parent.gameObject.SetActive(false);
            foreach (var child in fishView1512.GetComponentsInChildren<Transform>())
	        {
                child.gameObject.layer = LayerMask.NameToLayer("Effect");
	        }
            Audio.PlayEffect("boss_1512_bigwin", false, null);

        }

        /// <summary>
        /// Puts the given transform and all its descendants on the Perspective layer.
        /// </summary>
        private void SetPerspectiveLayer(Transform destTran)
        {
            foreach (var child in destTran.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = LayerMask.NameToLayer("Perspective");
            }
        }

        /// <summary>
        /// Schedules one fake-coin burst for the catching seat after delayTime seconds.
        /// </summary>
        void CalcCoinEffect(float delayTime)
        {

            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(delayTime),
                GAction.CallFunc(delegate {
                    GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 5, 3, 100f, false, true);
                })           
            ));
        }


        private void TurntableEffect()
        {
            var turntable = Asset.LoadPrefab(transform,"effect","turntable_goldgod",true);

            // If the prefab fails to load, rolling never starts and the gain text is never shown.
            if (turntable == null) return;

            int relativeSeat = Position.GetRelativeSeat(seatId);

            Vector2 pos = Position.GetFirePositionUI(relativeSeat);

            // Relative seats above 2 place the turntable 190 units below the fire position; the
            // others place it 110 units above.
            if (relativeSeat > 2)
            {
                pos.y -= 190;
            }
            else 
            {
                pos.y += 110;
            }

            turntable.transform.localPosition = pos;
            gainText = turntable.GetComponentInChildren<Text>();
            turntable.GetComponentInChildren<Animator>().Play("Saqian");
            isRolling = true;

            int gainLength = gain.ToString().Length;

            if(gainLength > 4)
            {
                // Example: a gain of 250000 has 6 digits, giving 10^2 = 100; gains of four digits
                // or fewer roll in steps of 1.
                tailLenth = (int)Mathf.Pow(10, gainLength - 4);
            }
            else
            {
                tailLenth = 1;
            }

            // The turntable lives 7 s, longer than the 3 s roll and the 1 s pulse that follows it.
            Destroy(turntable, 7f);

            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("boss_1512_countdown", false, null);
            }
        }

        private void Update()
        {
            DealScoreText();
        }

        public void _NumberTextRollingEnd()
        {
            // The zero-length ScaleBy doubles the text instantly, and the 1 s ScaleBy halves it
            // back to its prior size.
            gainText.gameObject.RunAction(GAction.Sequence(
                GAction.ScaleBy(0f, 2f, 2f, 1f),
                GAction.ScaleBy(1f, 0.5f, 0.5f, 1f)
            ));
        }

        private void DealScoreText()
        {
            if (!isRolling)
                return;

            // When time is up, the exact gain replaces the rounded value, the text pulses and
            // rolling stops, so this branch runs once.
            if (timer>=rollingTimer)
            {
                gainText.text = Utils.GetGainNumberString(gain);
                _NumberTextRollingEnd();
                isRolling = false;
                return;
            }

             timer+=Time.deltaTime;
            float t = timer / rollingTimer;

            // Example: with a gain of 123456 and tailLenth 100, halfway through (t 0.5) newScore
            // is 61728 and the text shows 61700.
            int newScore = (int)Mathf.Lerp(0, gain, t);
            int value = (int)(newScore / tailLenth) * tailLenth;
            gainText.text = Utils.GetGainNumberString(value);
        }

        /// <summary>
        /// Here arr[0] is the fish id and arr[2] the kill result. A result of 3 leaves the sequence
        /// started by the catch event running.
        /// </summary>
        protected override void OnEventFishDie(params object[] arr)
        {
            int fish_id = (int)arr[0];
            var killResult = (int)arr[2];
            if (fish_id != fishId)
                return;
            if(killResult != 3)
                Destroy(this.gameObject);
        }


    }
}
