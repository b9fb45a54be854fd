/*
 * Runs a boss fish that counts down to a scripted exit. Init works out how long remains before the
 * exit animation must start, spawns a whirlpool effect and plays the entry camera animation and
 * sound. Update adds up unfrozen time and calls NormalExit once when that point is reached. Freeze
 * and Unfreeze pause the effect animator and the countdown together. Bullet hits rarely trigger a
 * hit reaction with a ten-second lockout, and Die plays an animation chosen by reason and then
 * shrinks the whirlpool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class FishView1532 : FishView
    {
        private float exitAnimationTime = 3.5f;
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
        private GameObject whirlPool;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);

            float timeElapse = (float)Utils.GetServerTimeElapse(frozenTime);
            Path path = Path.Get(pathId);
            waveTime = path.times[path.times.Count - 1];
            // Seconds from now until the exit animation should begin: the path length minus time
            // already spent on the path, minus the exit clip length. For example, a path ending at
            // 60, an elapsed 10 and an exit time of 3.5 give 46.5. A zero or negative result makes
            // the first Update exit at once.
            exitTime = (float)(waveTime - (timeElapse - enterTime) - exitAnimationTime);

            string resName = Game.seatId > 2 ? "moyuan_scene_effect_xuanwo" : "moyuan_scene_effect_xuanwo";
            whirlPool = Asset.LoadPrefab(transform, "effect", resName);
            // For seats above 2 the whirlpool is rolled 180 degrees about Z.
            if (Game.seatId > 2)
            {
                whirlPool.transform.localRotation = Quaternion.Euler(0, 0, 180);
            }

            UI.perspectiveCamera.GetComponent<Animator>().Play("1532_enter");

            Audio.PlayEffect("boss_1532_enter", false);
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

            // While a hit reaction or the exit is in progress, further hits are ignored.
            if (isHitState) return;

            // Only about one hit in a thousand plays the hit reaction.
            if (UnityEngine.Random.Range(0f, 1f) > 0.999f)
            {
                isHitState = true;

                animatorBone.CrossFade("beiji", 0.2f);
                // SetHitState is invoked by name after 10 seconds to clear the lockout.
                Invoke("SetHitState", 10);
            }
        }

        void Update()
        {
            if (isExit || isFreeze) return;

            timer += Time.deltaTime;

            // The timer only advances while the fish is not frozen, so time spent frozen pushes
            // the exit later.
            if (timer < exitTime) return;

            // The flag is set before calling NormalExit so that the exit runs only once.
            isExit = true;

            NormalExit();
        }

        private void NormalExit()
        {
            animatorBone.CrossFade(exitAnimationName, 0.1f);
            // Marks the fish as in a hit state so that OnBulletHit no longer interrupts the exit
            // animation.
            isHitState = true;

            if (whirlPool != null)
            {
                // Fades the whirlpool to zero over one second.
                whirlPool.RunAction(GAction.BlendTo(1.0f, 0));
            }

            Audio.PlayEffect("boss_1532_exit", false);
        }

        void SetHitState()
        {
            isHitState = false;
        }

        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case Const.DIE_REASON_BOMB:
                    animatorBone.CrossFade("lichang", 0.2f);
                    EventCenter.Trigger("perspective_camera_init", 2f);
                    break;
                case Const.DIE_REASON_FREEZE:
                    animatorBone.CrossFade("dead", 0.2f);
                    animatorBone.speed = 1;
                    break;
                case Const.DIE_REASON_NORMAL:
                    break;
            }

            if (whirlPool != null)
            {
                // For every reason, the whirlpool scales down to zero over 2.5 seconds.
                whirlPool.RunAction(GAction.ScaleTo(2.5f, 0, 0, 0));
            }
        }
    }
}
