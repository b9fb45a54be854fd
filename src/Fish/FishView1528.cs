/*
 * Plays a special01 crossfade twice along the path, using a local clock that starts from the
 * server elapse at Init. Init marks stages already passed so a late joiner skips them.
 */
using UnityEngine;

namespace Fish
{
    public class FishView1528 : FishView
    {
        //103路径 时间  
        //5.31秒收福(106)  21.09秒收福(212)

        private int animIndex = 0;
        private float serverTimeElapse;
        private float fishEnterTime;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            serverTimeElapse = (float)Utils.GetServerTimeElapse(frozenTime);
            fishEnterTime = (float)enterTime;

            var cha = serverTimeElapse - fishEnterTime;

            if (cha > 5.31f)
            {
                animIndex = 1;
            }

            if (cha > 21.09f)
            {
                animIndex = 2;
            }


        }

        private void Update()
        {
            //本地计时器
            serverTimeElapse += Time.deltaTime;

            var cha = serverTimeElapse - fishEnterTime;

            // The return lets at most one stage advance per frame; e.g. joining 10 s in gives
            // stage 1 at Init, so only the 21.09 s crossfade still plays.
            if (cha > 3.31f && animIndex < 1)
            {
                animIndex += 1;

                animatorBone.CrossFade("special01", 0.5f);
                return;
            }

            if (cha > 21.09f && animIndex < 2)
            {
                animIndex += 1;

                animatorBone.CrossFade("special01", 0.5f);
            }
        }

    }
}
