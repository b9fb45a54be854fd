using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Root script of a fish prefab. Keeps the fish's server timeline (enter time, freeze), swims
    /// it along its path (Path) and reports a timeout to GameView once the path has run out;
    /// subclasses override the death, hit and freeze effects.
    /// </summary>
    public class FishView : MonoBehaviour
    {
        /// <summary>
        /// Death reasons, as the FishView subclasses switch on them: 3 hit, 2 timeout, 1 gone.
        /// </summary>
        public static class Fish
        {
            public const int FISH_DIE_REASON_TERMINATE = 1;
            public const int FISH_DIE_REASON_TIMEOUT = 2;
            public const int FISH_DIE_REASON_BULLET = 3;
        }

        public Animator animatorBone;
        public Animator animatorShadow;
        public GameObject bone;
        public Renderer[] renderers;
        /// <summary>Hit circles of the fish body, used by GameView's hit tests.</summary>
        public FishNode[] nodes;

        [HideInInspector] public int fishId;
        [HideInInspector] public int fishResId;
        [HideInInspector] public double enterTime;
        [HideInInspector] public double frozenTime;

        protected bool frozen;
        private double duration;
        private Path path;

        public virtual void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            this.fishResId = fishResId;
            this.fishId = fishId;
            this.enterTime = enterTime;
            this.frozenTime = frozenTime;
            path = Path.Get(pathId);
            duration = path != null && path.times.Count > 0 ? path.times[path.times.Count - 1] : 0;
            Swim(Utils.GetServerTimeElapse(frozenTime) - enterTime);
        }

        protected virtual void LateUpdate()
        {
            // The freeze stops the fish and its clock; a dead fish (no longer GameView's) stays
            // where it died.
            if (frozen || GameView.inst == null || GameView.inst.GetFishByFishId(fishId) != this)
                return;
            double t = Utils.GetServerTimeElapse(frozenTime) - enterTime;
            Swim(t);
            // A fish whose path has run out leaves the table.
            if (duration > 0 && t >= duration)
            {
                GameView.inst.FishDie(fishId, Fish.FISH_DIE_REASON_TIMEOUT, 0);
            }
        }

        /// <summary>
        /// Puts the fish where its path is t seconds after its entry, heading the way it swims.
        /// </summary>
        void Swim(double t)
        {
            if (path == null)
                return;
            Vector2 dir;
            Vector2 pos = path.GetPosition(t, out dir);
            transform.localPosition = new Vector3(pos.x, pos.y, transform.localPosition.z);
            transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
        }

        public virtual void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case Fish.FISH_DIE_REASON_BULLET:
                    if (animatorBone)
                        animatorBone.SetInteger("state", 1);
                    if (animatorShadow)
                        animatorShadow.SetInteger("state", 1);
                    DieAudioEffect(seatId);
                    break;
                case Fish.FISH_DIE_REASON_TERMINATE:
                    gameObject.RunAction(GAction.BlendTo(1, 0));
                    break;
            }
        }

        /// <summary>
        /// The death sound plays only for the local player's catch.
        /// </summary>
        public void DieAudioEffect(int seatId)
        {
            if (seatId == Game.seatId)
            {
                Audio.PlayEffect("fish_die_" + fishResId);
            }
        }

        public virtual void OnBulletHit()
        {
            if (bone != null)
            {
                bone.RunAction(GAction.Flash());
            }
        }

        public virtual void Freeze()
        {
            frozen = true;
            if (animatorBone)
                animatorBone.speed = 0;
            if (animatorShadow)
                animatorShadow.speed = 0;
        }

        public virtual void Unfreeze()
        {
            frozen = false;
            if (animatorBone)
                animatorBone.speed = 1;
            if (animatorShadow)
                animatorShadow.speed = 1;
        }
    }
}
