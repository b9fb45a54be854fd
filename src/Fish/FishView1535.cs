/*
 * Runs a boss fish with periodic idle motions and a timed exit. Init computes the time until the
 * exit starts, the same way for every fish of this kind, and shows an entry effect only when more
 * than 10 seconds remain. Update advances the exit timer and four idle timers; each idle motion
 * fires every 30 seconds until 10 seconds before the exit, and then NormalExit runs once. Freeze
 * stops all timers. Both the exit and death fade out and destroy the shared cloud effect held
 * statically on GameEffectFish1535.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class FishView1535 : FishView
    {
        private float exitAnimationTime = 2.5f;
        private string exitAnimationName = "exit";
        private string enterAnimationName = "enter";

        public Animator effectAnimator;
        private bool isHitState = false;
        public GameObject model;
        private bool isFreeze = false;
        private bool isExit = false;

        private float waveTime;
        private float exitTime;
        private float timer = 0;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);

            float timeElapse = (float)Utils.GetServerTimeElapse(frozenTime);

            Path path = Path.Get(pathId);
            waveTime = path.times[path.times.Count - 1];

            // Seconds until the exit clip should start: path length minus time already on the path
            // minus 2.5. For example, 50 − 5 − 2.5 = 42.5.
            exitTime = (float)(waveTime - (timeElapse - enterTime) - exitAnimationTime);

            // If the exit is 10 seconds or less away, the entry effect is skipped; otherwise it is
            // destroyed after 10 seconds.
            if (exitTime > 10)
            {
                GameObject eff = Asset.LoadPrefab(bone.transform, "effect", "shenv_chuchang1");
                UnityEngine.Object.Destroy(eff, 10);
            }

            Audio.PlayEffect("boss_1535_enter", false);
        }

        public override void Freeze()
        {
            base.Freeze();

            if (effectAnimator) effectAnimator.speed = 0;

            isFreeze = true;
        }

        public override void Unfreeze()
        {
            base.Unfreeze();

            if (effectAnimator) effectAnimator.speed = 1;

            isFreeze = false;
        }

        public override void OnBulletHit()
        {
            base.OnBulletHit();
        }

        /// <summary>
        /// Different starting values stagger the four idle motions. Each fires once its timer
        /// passes 30, so the first ones come after about 6 seconds (timer 1), 13 seconds (timer 3),
        /// 22 seconds (timer 2) and 30 seconds (timer 4), and then each repeats every 30 seconds.
        /// </summary>
        private float motion_timer_1 = 24;
        private float motion_timer_2 = 8;
        private float motion_timer_3 = 17;
        private float motion_timer_4 = 0;
        void Update()
        {
            if (isExit || isFreeze) return;

            timer += Time.deltaTime;

            motion_timer_1 += Time.deltaTime;
            motion_timer_2 += Time.deltaTime;
            motion_timer_3 += Time.deltaTime;
            motion_timer_4 += Time.deltaTime;

            // Idle motions stop 10 seconds before the exit point, but their timers keep counting.
            if (timer < exitTime - 10)
            {
                if (motion_timer_1 > 30)
                {
                    motion_timer_1 = 0;
                    animatorBone.CrossFade("xiuxian1", 0.2f);
                    Audio.PlayEffect("boss_1535_idle_1", false);
                }

                if (motion_timer_2 > 30)
                {
                    motion_timer_2 = 0;
                    animatorBone.CrossFade("xiuxian2", 0.2f);
                    Audio.PlayEffect("boss_1535_idle_2", false);
                }

                if (motion_timer_3 > 30)
                {
                    motion_timer_3 = 0;
                    animatorBone.CrossFade("xiuxian3", 0.2f);
                    // This idle motion also drives the perspective camera animation.
                    UI.perspectiveCamera.GetComponent<Animator>().Play("1535_relax");
                    Audio.PlayEffect("boss_1535_idle_3", false);
                }

                if (motion_timer_4 > 30)
                {
                    motion_timer_4 = 0;
                    animatorBone.CrossFade("xiuxian4", 0.2f);
                    Audio.PlayEffect("boss_1535_idle_4", false);
                }
            }

            // Keeps returning until the exit point; after that the flag below stops all further
            // updates.
            if (timer < exitTime) return;

            isExit = true;

            NormalExit();
        }

        private void NormalExit()
        {
            animatorBone.CrossFade(exitAnimationName, 0.1f);
            isHitState = true;

            // Fades the body out over 1.5 seconds while the exit clip plays.
            bone.RunAction(GAction.BlendTo(1.5f, 0));

            Audio.PlayEffect("boss_1535_exit", false);

            if (GameEffectFish1535.cloud != null)
            {
                GameEffectFish1535.cloud.GetComponent<Animator>().Play("exit");
                // The cloud gets 2 seconds to play its exit animation before it is destroyed.
                UnityEngine.Object.Destroy(GameEffectFish1535.cloud, 2f);
            }
        }

        void SetHitState()
        {
            isHitState = false;
        }

        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case Const.DIE_REASON_FREEZE:
                    // A freeze death holds the body at its current pose.
                    animatorBone.speed = 0;
                    break;
                case Const.DIE_REASON_NORMAL:
                    break;
                case Const.DIE_REASON_BOMB:
                    break;
            }

            // The shared cloud is cleaned up on death for every reason, and also on exit; the null
            // check makes the second cleanup harmless.
            if (GameEffectFish1535.cloud != null)
            {
                GameEffectFish1535.cloud.GetComponent<Animator>().Play("exit");
                UnityEngine.Object.Destroy(GameEffectFish1535.cloud, 2f);
            }
        }
    }
}
