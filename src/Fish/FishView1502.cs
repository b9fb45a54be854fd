/*
 * Starts the body's move clip on layer 0 at a normalized time equal to the share of the path
 * already elapsed, e.g. 0.25 when a quarter of the path time has passed.
 */
using UnityEngine;

namespace Fish
{
    public class FishView1502 : FishView
    {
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
    }
}
