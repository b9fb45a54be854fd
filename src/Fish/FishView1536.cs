/*
 * On Init, after the base setup, this fish view stores the server time elapsed since the frozen
 * time and the fish's enter time, both narrowed from double to float. The public fields for
 * shackles, materials, the effect animator and the adapter are serialized for assignment on the
 * component.
 */
using UnityEngine;

namespace Fish
{
    public class FishView1536 : FishView
    {
        private int animIndex = 0;
        private float serverTimeElapse = 0;
        private float fishEnterTime = 0;
        public GameObject shackles;

        public Material furyMat1;
        public Material furyMat2;
        public Material normalMat;

        public Animator effectAnimator;
        public GameObject adapter;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);

            serverTimeElapse = (float)Utils.GetServerTimeElapse(frozenTime);
            fishEnterTime = (float)enterTime;
        }

        void Update()
        {

        }
    }
}
