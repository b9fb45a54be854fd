/*
 * Runs a multi-round boss bonus on top of GameEffectBossBase. _DieEventRound waits, shows the
 * carrier panel and screen effect, then starts the first round, lays a black mask and swaps the
 * background music for the fight music. Each _ModelEffect or _ExtendModelEffect raises
 * roundCounter, spawns a prefab that explodes and reports fish, and calls OnModelEffectFinish,
 * which uses Invoke to schedule the next ordinary round, the extended last round or the end
 * effect, and at one point the awake effect. OnEventBossRound takes the server's round result,
 * rolls the gain on a panel and kills the listed small fish.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class GameEffectBossBaseRole : GameEffectBossBase
    {
        /// <summary>
        /// Created by PlayBlackMask; DisPlayBlackMask can be reached both from the end of the
        /// extended round and from PlayEndEffect, so it checks for null before fading this out.
        /// </summary>
        protected GameObject blackMaskGo;

        protected override void OnEventCatchBoss(params object[] arr)
        {
            base.OnEventCatchBoss(arr);

            // The explosion is loaded hidden at the boss's UI position, shown after one second and
            // removed two seconds later.
            GameObject goCatchedBoss = Asset.LoadPrefab(transform, "effect", "public_explode02_1", true);
            goCatchedBoss.SetActive(false);

            goCatchedBoss.transform.localPosition = GameView.inst.GetFishPosUI(fishView.fishId);
            goCatchedBoss.RunAction(GAction.Sequence(GAction.DelayTime(1f), GAction.Show(), GAction.DelayTime(2f),
                GAction.RemoveSelf()));
        }

        protected override void _DieEventRound()
        {
            // Timeline: the panel and screen effect start at 1.8 s, and the first round, mask and
            // music switch start 2.2 s after that, 4 s in all.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1.8f), GAction.CallFunc(delegate()
                {
                    _CarrierBallPanel();
                    PlayScreenEffect();
                }),
                GAction.DelayTime(2.2f),
                GAction.CallFunc(delegate ()
               {
                   _ModelEffect();
                   _CounterEffect(transform);
                   PlayBlackMask();

                   EventCenter.Trigger("special_game_music_end", bgMusic, "");
                   EventCenter.Trigger("special_game_music_begin", fightMusic);
               })));
        }

        protected void PlayBlackMask()
        {
            blackMaskGo = Asset.LoadPrefab(transform, "effect", "boss_mask_alpha", true);
            blackMaskGo.transform.localPosition = new Vector3(0f, 0f, 10000);
        }

        protected void DisPlayBlackMask()
        {
            if (blackMaskGo == null)
                return;
            blackMaskGo.GetComponent<Animator>().Play("boss_awake_mask_alpha_disappare");
            Destroy(blackMaskGo, 1f);
        }

        protected override void OnModelEffectFinish()
        {
            // Extended timing applies only when the counter has reached maxRound in a series whose
            // round equals maxRound; awake rounds add awakeRaiseTime once roundCounter exceeds
            // awakeRound - 1. Example: awakeRound 3 and roundCounter 3 give 2 < 3, so the time is
            // raised.
            float time = (roundCounter >= maxRound && round == maxRound) ? extendRoundTime : roundTime;
            time = awakeRound - 1 < roundCounter ? time + awakeRaiseTime : time;

            // Example with maxRound 5 and round 5: after round 4 the extended effect is scheduled;
            // that call raises the counter to 5, and on its own finish 5 >= 5 schedules
            // PlayEndEffect 2 s after the round time.
            if (roundCounter == maxRound - 1 && round == maxRound)
            {
                Invoke("_ExtendModelEffect", time);
            }
            else if (roundCounter >= round)
            {
                Invoke("PlayEndEffect", time + 2f);
            }
            else
            {
                Invoke("_ModelEffect", time);
            }

            // The awake effect is scheduled just before round awakeRound starts, and only if the
            // series reaches that round.
            if (roundCounter == awakeRound - 1 && awakeRound <= round)
            {
                isAwake = true;
                Invoke("PlayAwakeEffect", time);
            }
        }

        protected override void _ModelEffect()
        {
            // The counter is raised before OnModelEffectFinish runs, so that method sees the
            // number of rounds already begun.
            roundCounter++;

            GameObject go = Asset.LoadPrefab(transform, "effect", effectPrefab, true);
            // If the prefab fails to load, the method returns before OnModelEffectFinish, so no
            // later round is scheduled.
            if (go == null)
                return;

            float time = awakeRound - 1 < roundCounter ? roundTime + awakeRaiseTime : roundTime;
            // Prefab timeline: explode at explodeTime, report fish explodeFishDieDelayTime later,
            // and remove itself when the round time is used up. Example: time 5, explodeTime 1 and
            // delay 0.5 leave 3.5 s before removal.
            go.RunAction(GAction.Sequence(GAction.DelayTime(explodeTime), GAction.CallFunc(delegate()
            {
                _ExplodeEffect();
            }), GAction.DelayTime(explodeFishDieDelayTime), GAction.CallFunc(delegate ()
            {
                _CaleExplodeFish();
            }), GAction.DelayTime(time - explodeTime - explodeFishDieDelayTime), GAction.RemoveSelf()));

            OnModelEffectFinish();
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
        }

        protected virtual GameObject _ExtendModelEffect()
        {
            // Works like _ModelEffect but uses the extend timings and sound, hides the black mask
            // before removal, and returns the prefab, or null if loading fails.
            roundCounter++;

            GameObject go = Asset.LoadPrefab(transform, "effect", extendEffectPrefab, true);
            if (go == null)
                return null;

            go.RunAction(GAction.Sequence(GAction.DelayTime(extendExplodeTime), GAction.CallFunc(delegate ()
            {
                _ExplodeEffect();
            }), GAction.DelayTime(extendExplodeFishDieDelayTime), GAction.CallFunc(delegate ()
            {
                _CaleExplodeFish();
            }), GAction.DelayTime(extendRoundTime - extendExplodeTime - extendExplodeFishDieDelayTime),
            GAction.CallFunc(delegate ()
            {
                DisPlayBlackMask();
            }), GAction.RemoveSelf()));

            OnModelEffectFinish();
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus_last");
            Debug.Log("Audio.PlayEffect:" + fishView.fishResId);
            return go;
        }

        protected override void PlayEndEffect()
        {
            base.PlayEndEffect();
            DisPlayBlackMask();
        }

        protected override void OnEventBossRound(params object[] arrs)
        {
            // Argument layout used here: [0] boss fish id, [2] round gain as long, [3] the small
            // fish to kill; other slots are ignored.
            if ((int)arrs[0] != fishId)
                return;

            roundGain = (long)arrs[2];

            // The panel and rolling number are created on the first round or whenever the number
            // has been lost; if either load fails the method returns, so the small fish in this
            // event are not handled.
            if (roundCounter == 0 || roundRollingNumberGo == null)
            {
                if (carrierBallPanel == null)
                {
                    carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId, true);
                }

                if (carrierBallPanel == null)
                    return;

                roundRollingNumberGo = Asset.LoadPrefab<GameEffectBossPanelRoundGain>(carrierBallPanel.transform,
                    "effect", "panel_round_rolling_number", true);
                if (roundRollingNumberGo == null)
                    return;
                roundRollingNumberGo.bossId = fishId;
            }

            // Rolling lasts 2 s, 4 s from the awake round on, and 5 s on the last round of a
            // maxRound series; the later check wins.
            float rollingTime = 2;
            if (roundCounter >= awakeRound)
            {
                rollingTime = 4;
            }
            if (roundCounter == maxRound && round == maxRound)
            {
                rollingTime = 5;
            }
            roundRollingNumberGo.StartRolling(roundGain, rollingTime);

            Dictionary<int, List<MsgCommonItem>> fishesToDie = (Dictionary<int, List<MsgCommonItem>>)arrs[3];
            DealSmallFishDie(fishesToDie);
        }

        protected override void _CaleExplodeFish()
        {
            // Only the owning seat or one of this client's robots sends the explosion to the
            // server; other clients return here.
            if (Game.seatId != seatId && !RobotModel.isMyRobot(seatId))
                return;

            List<int> fishIds = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10f, 2);

            float explodeRoundTime = roundTime;
            // When roundCounter equals maxRound the explosion is reported with the extended round
            // time.
            if (roundCounter == maxRound)
            {
                explodeRoundTime = extendRoundTime;
            }
            NetSender.BossExplode(fishId, fishIds, explodeRoundTime, seatId);
            //第5轮炸屏后播放特殊语音
            if (Game.isLzlAudioOpen && roundCounter == 5)
            {
                Audio.PlayEffect("linzhiling_bosslast");
            }
        }


        string standClip = "StandDie";
    }
}
