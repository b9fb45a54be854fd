/*
 * Starts a boss fish and its effects partway through their animations, so that a fish created
 * mid-path lines up with its path progress. Init turns the time already spent on the path into a
 * normalised fraction. It starts the body, the three effect animators and the perspective camera
 * animation at that fraction. Freeze and Unfreeze stop and restart the three effect animators
 * along with the base behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class FishView1533 : FishView
    {
        public Animator effectAnimator1;
        public Animator effectAnimator2;
        public Animator effectAnimator3;

        private Animator cameraAnimator;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);

            float timeElapse = (float)Utils.GetServerTimeElapse(frozenTime);

            Path path = Path.Get(pathId);
            double totalTime = path.times[path.times.Count - 1];
            // Fraction of the path already travelled, used as the normalised start time of each
            // animation. For example, 10 seconds elapsed on a 40-second path gives 0.25. The value
            // goes above 1 if the elapsed time exceeds the path length.
            float inter = (float)((timeElapse - enterTime) / totalTime);

            animatorBone.Play("move", 0, inter);
            CameraEffect(inter);

            effectAnimator1.Play("play", 0, inter);
            effectAnimator2.Play("play", 0, inter);
            effectAnimator3.Play("play", 0, inter);
        }

        private void CameraEffect(float interpolation)
        {
            // The camera is looked up by name on each call. If it is not found, no camera
            // animation plays and cameraAnimator stays unset.
            GameObject camera = GameObject.Find("Camera_PerspectiveEffect");
            if (camera != null)
            {
                cameraAnimator = camera.GetComponent<Animator>();
                cameraAnimator.Play("1533_move", 0, interpolation);
            }
        }

        public override void Freeze()
        {
            base.Freeze();

            if (effectAnimator1) effectAnimator1.speed = 0;
            if (effectAnimator2) effectAnimator2.speed = 0;
            if (effectAnimator3) effectAnimator3.speed = 0;
        }

        public override void Unfreeze()
        {
            base.Unfreeze();

            if (effectAnimator1) effectAnimator1.speed = 1;
            if (effectAnimator2) effectAnimator2.speed = 1;
            if (effectAnimator3) effectAnimator3.speed = 1;
        }

        /// <summary>
        /// Adds nothing to the base death handling.
        /// </summary>
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            base.Die(reason, seatId, items);
        }
    }
}
