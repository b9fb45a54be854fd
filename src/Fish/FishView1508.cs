/*
 * Starts the body's move clip at the point that matches path progress, and pauses or resumes a
 * separate effect animator together with the base freeze.
 */
using UnityEngine;

namespace Fish
{
    public class FishView1508 : FishView
    {
        public Animator effectAnimator;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            //播放路径动画
            var elapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var path = Path.Get(pathId);
            var duration = path.times[path.times.Count - 1];
            var interpolation = (float)((elapse - enterTime) / duration);
            animatorBone.Play("move", 0, interpolation);
        }

        public override void Freeze()
        {
            base.Freeze();
            // effectAnimator is used without a check here, so it must be assigned.
            effectAnimator.speed = 0;
        }

        public override void Unfreeze()
        {
            base.Unfreeze();
            // Resumes at speed 1, not at any earlier speed.
            effectAnimator.speed = 1;
        }
    }
}
