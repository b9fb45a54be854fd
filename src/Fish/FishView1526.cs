/*
 * Records at Init how far along its path the fish already is and turns that into a stage index.
 */
using UnityEngine;

namespace Fish
{
    public class FishView1526 : FishView
    {
        //101路径 时间 三秒 23秒 31秒
        //3秒收福(100)  23秒(350)  31秒(50)

        private int animIndex = 0;
        private float serverTimeElapse;
        private float fishEnterTime;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            serverTimeElapse = (float)Utils.GetServerTimeElapse(frozenTime);
            fishEnterTime = (float)enterTime;

            // The thresholds rise, so the last passing check wins: e.g. 25 s elapsed gives stage
            // 2, and 3 s gives 0.
            var cha= serverTimeElapse - fishEnterTime;

            if (cha > 4.06f)
            {
                animIndex = 1;
            }

            if (cha > 22.99f)
            {
                animIndex = 2;
            }

            if (cha > 30.73f)
            {
                animIndex = 3;
            }
        }

        private void Update()
        {

        }
    }
}
