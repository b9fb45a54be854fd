/*
 * Runs a boss's skill rounds as a sweep across the screen. Each round loads one of two mirrored
 * effect variants; when it explodes, the sweep starts and the position nodes inside the effect are
 * read. The caught fish handed to DealSmallFishDie are stored instead of being killed at once.
 * Each frame, Update sends fake coins at the nodes in step with the sweep's progress and kills
 * stored fish as the sweep line passes them, within the one-second killFishTotalTime.
 */
using System;
using UnityEngine;

namespace Fish
{
    public class GameEffectFish1530 : GameEffectBossBaseRole
    {
        private float killFishTotalTime = 1f;
        private bool startKillFish;
        private float killFishTimer;
        private GameEffectPositionNode[] nodes;
        private int fakeNodeCounter = 0;
        /// <summary>
        /// Static, so a single cloud object is shared by every instance of this class; Init loads
        /// it only while it is missing.
        /// </summary>
        public static GameObject cloud = null;
        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<MsgCommonItem>> catchFishes = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<MsgCommonItem>>();

        protected override void Init()
        {
            base.Init();

            if (cloud == null)
            {
                // Parented to this object's parent rather than to this object.
                cloud = Asset.LoadPrefab(transform.parent, "effect", "chuchang_xk_pingmu", true);
            }
            bigWinDelayTime = 3.5f;
        }

        protected override void _ModelEffect()
        {
            roundCounter++;

            // Odd rounds use the base prefab and even rounds its "_1" variant; the sweep direction
            // and the coin mirroring below follow the same parity.
            string modelEffectPrefab = roundCounter % 2 == 1 ? effectPrefab : effectPrefab + "_1";
            GameObject modelGo = Asset.LoadPrefab(transform, "effect", modelEffectPrefab, true);
            if (modelGo == null)
                return;
            float intervalRoundTime = awakeRound - 1 < roundCounter ? roundTime + awakeRaiseTime : roundTime;
            
            modelGo.RunAction(GAction.Sequence(
                GAction.DelayTime(explodeTime),
                GAction.CallFunc(() =>
                {
                    _ExplodeEffect();
                    // The nodes are read only once the effect has exploded. The sweep flag is set
                    // in the same step, so the per-frame code always has the current round's
                    // nodes.
                    nodes = modelGo.GetComponentsInChildren<GameEffectPositionNode>();
                    startKillFish = true;
                }),
                GAction.DelayTime(explodeFishDieDelayTime),
                GAction.CallFunc(() =>
                {
                    _CaleExplodeFish();
                }),
                GAction.DelayTime(intervalRoundTime - explodeTime - explodeFishDieDelayTime),
                GAction.RemoveSelf()
            ));
            OnModelEffectFinish();
            GameEffect.inst.ScreenShakeCustomize(2f, 0.07f);
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
        }

        protected override void _ExplodeEffect()
        {
            base._ExplodeEffect();
            CameraEffect();
        }

        /// <summary>
        /// Keeps the caught fish, keyed by fish id, for KillSmallFish to kill over the sweep. The
        /// stored dictionary is the one passed in, so later removals change that same object.
        /// </summary>
        protected override void DealSmallFishDie(System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<MsgCommonItem>> catchFishes)
        {
            this.catchFishes = catchFishes;
        }

        protected override void CameraEffect()
        {
            GameEffect.inst.ScreenShakeCustomize(2f, 0.3f);
        }

        /// <summary>
        /// FakeSmallFishGoldUpdate runs first and is the only place that advances and resets the
        /// sweep timer.
        /// </summary>
        private void Update()
        {
            FakeSmallFishGoldUpdate();
            KillSmallFish();
        }


        /// <summary>
        /// Sends at most one coin per frame, at node k, once progress reaches k / node count. For
        /// example, with 5 nodes the third node (k = 2) fires when progress reaches 0.4, about 0.4
        /// s into the 1 s sweep. When the timer passes the total, the sweep flag, timer and node
        /// counter reset.
        /// </summary>
        private void FakeSmallFishGoldUpdate()
        {
            if (startKillFish)
            {
                if (killFishTimer > killFishTotalTime)
                {
                    startKillFish = false;
                    killFishTimer = 0f;
                    fakeNodeCounter = 0;
                    return;
                }
                killFishTimer += Time.deltaTime;
                var progress = killFishTimer / killFishTotalTime;
                var totalNodeCount = nodes.Length;
                var interval = 1f / totalNodeCount;
                if (interval * fakeNodeCounter <= progress && fakeNodeCounter < totalNodeCount)
                {
                    Vector2 pos = nodes[fakeNodeCounter].transform.localPosition;
                    // Even rounds mirror the node positions in x to match the mirrored prefab.
                    if (roundCounter % 2 == 0)
                    {
                        pos = new Vector2(-pos.x, pos.y);
                    }
                    GameEffectFakeCoin.Inst().PlayCoinEffect(seatId, 0, pos, false, false);
                    fakeNodeCounter++;
                }
            }
        }

        private void KillSmallFish()
        {
            if (startKillFish)
            {
                if (killFishTimer > killFishTotalTime)
                {
                    // Final pass: every fish still stored is killed with its first item's count.
                    int[] keys = new int[catchFishes.Count];
                    catchFishes.Keys.CopyTo(keys, 0);
                    for (int i = 0; i < keys.Length; i++)
                    {
                        int fid = keys[i];
                        MsgCommonItem fishInfoItem = catchFishes[fid][0];
                        EventCenter.Trigger("inner_skill_explode_fish", 3, seatId, 0, fid, fishInfoItem.itemCount, 1f, 0, false, fishId);
                        GameView.inst.FishDie(fid, 3, seatId, null, 0f, 0f);
                    }
                    return;
                }
                float progress = killFishTimer / killFishTotalTime;
                // Both thresholds move from +half the screen to -half as progress goes from 0 to
                // 1; for example, with a width of 1920 and progress 0.25, xDistance is 480.
                float xDistance = Screen.width * (0.5f - progress);
                float yDistance = Screen.height * (0.5f - progress);
                // On odd rounds x is negated, so the threshold moves from -half to +half and the
                // kill area grows from the low-x side, while y sweeps the same way on every round.
                if (roundCounter % 2 == 1)
                {
                    xDistance = -xDistance;
                }
                // Keys are copied to an array first because entries are removed inside the loop,
                // and removing them while enumerating the dictionary itself would throw.
                int[] keys2 = new int[catchFishes.Count];
                catchFishes.Keys.CopyTo(keys2, 0);
                for (int j = 0; j < keys2.Length; j++)
                {
                    int fid2 = keys2[j];
                    Vector2 fishPos = GameView.inst.GetFishPosUI(fid2);
                    // Only fish above the line and on its swept side die now; each dies once, since
                    // it is removed.
                    if ((roundCounter % 2 == 1 ? fishPos.x < xDistance : fishPos.x > xDistance) && fishPos.y > yDistance)
                    {
                        MsgCommonItem fishInfoItem = catchFishes[fid2][0];
                        EventCenter.Trigger("inner_skill_explode_fish", 3, seatId, 0, fid2, fishInfoItem.itemCount, 1f, 0, false, fishId);
                        GameView.inst.FishDie(fid2, 3, seatId, null, 0f, 0f);
                        catchFishes.Remove(fid2);
                    }
                }
            }
        }
    }
}
