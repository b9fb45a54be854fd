/*
 * Handles the finishing catch of boss fish 1526 with the same event parsing, gain registration,
 * boss explosion, music switch and drop recording as the 1525 handler. It uses a single effect
 * timeline. Coin bursts and the final fish explosion are scheduled with Invoke by method name, so
 * they only fire while those names match. Round events lazily build the panel and rolling number
 * and roll each round's gain over 3 s. Any kill result other than 3 destroys the object.
 */
using CommonData;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 喜羊羊包
    /// </summary>
    public class GameEffectFish1526 : GameEffectBossBaseBridaNo
    {
        private float totalTime = 0;

        /// <summary>
        /// These serve as Invoke offsets after adding 3 s: coins at 7, 7.5, 12.2 and 12.8 s, and
        /// the fish explosion at 14.5 s.
        /// </summary>
        private float explodeTime1 = 4.0f; //爆炸1时长
        private float explodeTime2 = 4.5f; //爆炸2时长
        private float explodeTime3 = 9.2f; //爆炸3时长
        private float explodeTime4 = 9.8f; //爆炸4时长
        private float explodeTime5 = 11.5f; //爆炸5时长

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

            if(arr.Length > 11)
            {
                boxId = (int)arr[11];
            }
            if (killResult == 3)
            {
                // arr[6] is unboxed as int before the conversion to uint, so it must be boxed as
                // an int.
                round = (uint)(int)arr[6];
                gain = long.Parse(arr[7].ToString());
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
                // A null list skips only the drop recording; the effects are already scheduled.
                if (datas == null)
                    return;
                for (int i = 0; i < datas.Count; i++)
                {
                    MsgCommonItem item = datas[i];
                    // Each match against dropItemId adds one entry, so duplicate ids there add
                    // duplicates.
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
            // Delays add up: skill prefab and bonus sound at 3 s, carrier panel at 15 s, panel
            // recovery at 20 s, end effect at 21 s.
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3f),
                GAction.CallFunc(
                    delegate ()
                    {
                        Asset.LoadPrefab(transform, "effect", "ali_jineng", true);
                        Audio.PlayEffect("boss_1526_bonus", false, null);
                    }
                ),
                GAction.DelayTime(12f),
                GAction.CallFunc(
                    delegate ()
                    {
                        _CarrierBallPanel();
                    }
                ),
                GAction.DelayTime(5f),
                GAction.CallFunc(
                    delegate ()
                    {
                        _PanelRecovery();
                    }
                ),
                GAction.DelayTime(1f),
                GAction.CallFunc(
                    delegate ()
                    {
                        PlayEndEffect();
                    }
                )
            ));

            // The group-explosion prefab appears at 12.25 s, between the third and fourth coin
            // bursts.
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(12.25f),
                GAction.CallFunc(
                    delegate ()
                    {
                        Asset.LoadPrefab(transform, "effect", "ali_quntibaozha", true);                       
                    }
                )
            ));

            // Invoke resolves the method by name at run time, so renaming PlayFakeCoinEffect or
            // _CaleExplodeFish silently stops these calls.
            Invoke("PlayFakeCoinEffect", explodeTime1+3f);
            Invoke("PlayFakeCoinEffect", explodeTime2 + 3f);
            Invoke("PlayFakeCoinEffect", explodeTime3 + 3f);
            Invoke("PlayFakeCoinEffect", explodeTime4 + 3f);
            Invoke("_CaleExplodeFish", explodeTime5 + 3f);
        }

        private void DealMusic()
        {
            // After 2 s, ends the background music and starts the fight music.
            this.gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(2f),
                    GAction.CallFunc(
                        delegate {
                            EventCenter.Trigger("special_game_music_end", new object[] { bgMusic, "" });
                            EventCenter.Trigger("special_game_music_begin", new object[] { fightMusic });
                        })
                )
            );
        }

        private void PlayFakeCoinEffect()
        {
            GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6, 2);
        }

        protected override void OnEventBossRound(params object[] arrs)
        {
            if ((int)arrs[0] != fishId) 
            {
                return;
            }

            roundGain = (long)arrs[2];
            // The panel and number are built on the first round or when missing. If either fails
            // to load, the round is skipped, including DealSmallFishDie.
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

            roundRollingNumberGo.StartRolling(roundGain, runTime);

            var dict = (Dictionary<int, List<MsgCommonItem>>)arrs[3];

            DealSmallFishDie(dict);
        }
    }
}
