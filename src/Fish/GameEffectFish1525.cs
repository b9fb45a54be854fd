/*
 * Handles the finishing catch of boss fish 1525. On kill result 3 it stores round and gain, shakes
 * and explodes the boss and switches to fight music. It picks a long or short effect timeline by
 * comparing the boss view's value with maxValue, and records dropped items that match dropItemId.
 * Each timeline calls base helpers (_CaleExplodeFish, _CarrierBallPanel, _PanelRecovery,
 * PlayEndEffect) at fixed delays, while parallel sequences add screen shake and coin bursts. Round
 * events for this boss lazily build a panel with a rolling-number child and roll each round's gain
 * over 3 s. Any other kill result destroys the object.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectFish1525 : GameEffectBossBase
    {
        private float totalTime = 0;

        private float explodeTime1 = 4.0f; //爆炸1时长
        private float explodeTime2 = 5.5f; //爆炸2时长
        private float explodeTime3 = 11.2f; //爆炸3时长
        private float explodeTime4 = 12.1f; //爆炸4时长
        private float explodeTime5 = 13.0f; //爆炸5时长

        protected override void OnEventCatchBoss(params object[] arr)
        {
            if ((int)arr[3] != fishId)
            {
                return;
            }
            var killResult = (int)arr[0]; //0表示击杀single小鱼game,1表示死亡，2表示未击碎，3表示游戏结束
            seatId = (int)arr[1];
            catchWeaponId = (int)arr[5];

            // Optional trailing entries are read only when present: index 8 holds the carrier
            // flag, 9 the awake round and 11 the box id.
            if (arr.Length > 8)
            {
                isCarrierBall = (bool)arr[8];
            }

            if (arr.Length > 9)
            {
                awakeRound = (int)arr[9];
            }

            if (arr.Length > 11)
            {
                boxId = (int)arr[11];
            }
            if (killResult == 3)
            {
                round = (uint)(int)arr[6];
                gain = long.Parse(arr[7].ToString());
                // Only the local seat registers the property event; its evtId is kept for the base
                // class's later use.
                if (seatId == Game.seatId)
                {
                    evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60, gain, CommonData.EM_CHANGE_TYPE.AWARD_GAME_EFFECT_EVENT);
                }
                
                //播放模型特效
                BossShake();
                //播放碎裂特效
                GameEffect.inst.GoldBigExplode(fishView);

                //播放BOSS播报语音
                Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", false, null);

                //播放出特效
                this.PlayEffect();

                //播放语音
                DealMusic();

                //记录掉落信息
                var datas = (System.Collections.Generic.List<MsgCommonItem>)arr[4];
                // A null list skips only the drop recording; the effects and music above are
                // already scheduled.
                if (datas == null)
                    return;
                for (int i = 0;  i< datas.Count; i++)
                {
                    MsgCommonItem item = datas[i];
                    // An item is added once for each matching entry in dropItemId, so repeated ids
                    // there add repeated entries.
                    foreach (var cell in dropItemId)
                    {
                        if (item.itemId == cell)
                        {
                            dropList.Add(item.itemId);
                        }
                    }
                }
            }
            else
            {
                Destroy(this.gameObject);
            }
        }

        private void PlayEffect()
        {
            // Without a view no timeline runs, yet music still switches and drops are still
            // recorded.
            if (fishView == null) 
                return;

            FishView1525 fishView1525 = (FishView1525)fishView;

            // A boss at or above maxValue plays the big timeline; otherwise the small one plays.
            if (fishView1525.value >= fishView1525.maxValue)
            {
                this.PlayEffectBig();
            }
            else
            {
                this.PlayEffectSmall();
            }
        }

        /// <summary>
        /// 播放小牛特效
        /// </summary>
        private void PlayEffectSmall()
        {
            // The delays add up: prefab and bonus sound at 3 s, fish explosion and carrier panel
            // at 7.5 s, panel recovery at 13.5 s and end effect at 17.5 s.
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3f),
                GAction.CallFunc(
                    delegate ()
                    {
                        Asset.LoadPrefab(transform, "effect", "effect_prefab_niu_02", true);
                        Audio.PlayEffect("boss_1525_bonus", false, null);
                    }
                ),
                GAction.DelayTime(4.5f),
                GAction.CallFunc(
                    delegate ()
                    {
                        _CaleExplodeFish();
                        _CarrierBallPanel();
                    }
                ),
                GAction.DelayTime(6f),
                GAction.CallFunc(
                    delegate ()
                    {
                        _PanelRecovery();
                    }
                ),
                GAction.DelayTime(4f),
                GAction.CallFunc(
                    delegate ()
                    {
                        PlayEndEffect();
                    }
                )
            ));

            // A separate sequence starts a 4.5 s screen shake at 4 s, overlapping the main
            // timeline.
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(4f),
                GAction.CallFunc(
                    delegate ()
                    {
                        GameEffect.inst.ScreenShakeCustomize(4.5f, 0.07f);
                    }
                )
            ));
        }

        private void PlayEffectBig()
        {
            // Big timeline: prefab and last-bonus sound at 3 s, panel recovery at 18 s, end effect
            // at 22 s.
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3f),
                GAction.CallFunc(
                    delegate ()
                    {
                        Asset.LoadPrefab(transform, "effect", "effect_prefab_niu", true);
                        Audio.PlayEffect("boss_1525_bonus_last", false, null);
                    }
                ),
                GAction.DelayTime(15f),
                GAction.CallFunc(
                    delegate ()
                    {
                        _PanelRecovery();
                    }
                ),
                GAction.DelayTime(4f),
                GAction.CallFunc(
                    delegate ()
                    {
                        PlayEndEffect();
                    }
                )
            ));

            // Coin bursts fire at 11, 11.5 and 12 s. The last one also explodes the other fish,
            // opens the carrier panel and adds a 2.5 s shake.
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(11f),
                GAction.CallFunc(
                    delegate ()
                    {
                        GameEffectFakeCoin.Inst().PlayFishPos(seatId, 4, 2);
                    }
                ),
                GAction.DelayTime(0.5f),
                GAction.CallFunc(
                    delegate ()
                    {
                        GameEffectFakeCoin.Inst().PlayFishPos(seatId, 3, 3);
                    }
                ),
                GAction.DelayTime(0.5f),
                GAction.CallFunc(
                    delegate ()
                    {
                        GameEffectFakeCoin.Inst().PlayFishPos(seatId, 4, 3);
                        _CaleExplodeFish();
                        _CarrierBallPanel();
                        GameEffect.inst.ScreenShakeCustomize(2.5f, 0.08f);
                    }
                )
            ));

            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(9.5f),
                GAction.CallFunc(
                    delegate ()
                    {
                        // Shakes this object for 3.5 s from 9.5 s, using DOTween with strength
                        // 125, vibrato 20 and randomness 90.
                        this.transform.DOShakePosition(3.5f, 125, 20, 90, false, true);
                    }
                )
            ));

            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(4f),
                GAction.CallFunc(
                    delegate ()
                    {
                        GameEffect.inst.ScreenShakeCustomize(4.5f, 0.07f);
                    }
                )
            ));
        }

        protected override void OnEventBossRound(params object[] arrs)
        {
            // arrs[0] is the fish id, arrs[2] the round gain (unboxed as long) and arrs[3] the
            // per-fish drop dictionary.
            if ((int)arrs[0] != fishId) 
            {
                return;
            }

            roundGain = (long)arrs[2];
            // The panel and rolling number are built on the first round or whenever the number is
            // missing. If either fails to load, the whole round is skipped, including
            // DealSmallFishDie.
            if (roundCounter == 0 || roundRollingNumberGo == null)
            {
                if (carrierBallPanel == null) 
                {
                    carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId, true);
                }

                if (carrierBallPanel == null)
                {
                    return;
                }

                roundRollingNumberGo = Asset.LoadPrefab<GameEffectBossPanelRoundGain>(carrierBallPanel.transform, "effect", "panel_round_rolling_number", true);
                if (roundRollingNumberGo == null) 
                {
                    return;
                }
                else
                {
                    roundRollingNumberGo.bossId = fishId;
                }
            }
            float runTime = 3f;

            // Each round restarts the roll with that round's gain over 3 s.
            roundRollingNumberGo.StartRolling(roundGain, runTime);

            var dict = (Dictionary<int, List<MsgCommonItem>>)arrs[3];

            DealSmallFishDie(dict);
        }

        private void PlayFakeCoinEffect()
        {
            GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6, 2);
        }

        private void DealMusic()
        {
            // After 2 s, stops the background music and starts the fight music through
            // EventCenter.
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2f), 
                GAction.CallFunc(
                    delegate ()
                    {
                        EventCenter.Trigger("special_game_music_end", new object[] { bgMusic, "" });
                        EventCenter.Trigger("special_game_music_begin", new object[] { fightMusic });
                    }
                ))
            );
        }
    }
}
