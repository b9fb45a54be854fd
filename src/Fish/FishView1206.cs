/*
 * Drives a fish whose body animation follows its path. Init picks one of nine move clips by path
 * id and starts it at the point that matches the time already spent on the path, so a client that
 * joins late sees the fish mid-route. Freeze and Unfreeze stop and restart a separate effect
 * animator alongside the base body. Die gives bullet kills a rotate and scale action on the model
 * plus the seat's death sound, and gives termination a fade action on the whole object.
 */
using UnityEngine;

namespace Fish
{
    public class FishView1206: FishView
    {
        /// <summary>
        /// Optional; Freeze and Unfreeze skip it when it is unassigned.
        /// </summary>
        public Animator effectAnimator;

        public GameObject model;

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            //播放路径动画
            var elapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var path = Path.Get(pathId);
            // The last entry of the path's times is taken as the total path length.
            var duration = path.times[path.times.Count - 1];
            // Share of the path already covered, used as the animator's normalized start time;
            // e.g. elapse 30, enterTime 10 and a final path time of 40 give 0.5, so the clip
            // starts halfway.
            var interpolation = (float)((elapse - enterTime) / duration);
           PlayAni(pathId,interpolation);
        }
        private void PlayAni(int pathId, float interpolation)
        {
            // Path ids 2810 to 2818 map in order to move_1 to move_9 on layer 0; any other id
            // leaves the animator on its current state.
            switch (pathId)
            {
                case 2810:
                    animatorBone.Play("move_1", 0, interpolation);
                    break;
                case 2811:
                    animatorBone.Play("move_2", 0, interpolation);
                    break;
                case 2812:
                    animatorBone.Play("move_3", 0, interpolation);
                    break;
                case 2813:
                    animatorBone.Play("move_4", 0, interpolation);
                    break;
                case 2814:
                    animatorBone.Play("move_5", 0, interpolation);
                    break;
                case 2815:
                    animatorBone.Play("move_6", 0, interpolation);
                    break;
                case 2816:
                    animatorBone.Play("move_7", 0, interpolation);
                    break;
                case 2817:
                    animatorBone.Play("move_8", 0, interpolation);
                    break;
                case 2818:
                    animatorBone.Play("move_9", 0, interpolation);
                    break;
            }
        }
  
        public override void Freeze()
        {
            base.Freeze();
            if (effectAnimator)
            {
                effectAnimator.speed = 0;
            }
        }

        public override void Unfreeze()
        {
            base.Unfreeze();
            if (effectAnimator)
            {
                // Resets to 1 rather than restoring any earlier speed.
                effectAnimator.speed = 1;
            }
        }
        //3击中 2超时 1消失
        public override void Die(int reason, int seatId = 0, System.Collections.Generic.List<MsgCommonItem> items = null)
        {
            // Only the bullet and terminate reasons act; other reasons do nothing, and the base
            // Die is not called.
            switch (reason)
            {
                case Fish.FISH_DIE_REASON_BULLET:
                     model.RunAction(GAction.Spawn(GAction.RotateBy(1, 350), GAction.ScaleTo(1, 0, 0, 0)));
                    DieAudioEffect(seatId);
                    break;
                case Fish.FISH_DIE_REASON_TERMINATE:
                    gameObject.RunAction(GAction.BlendTo(2, 0));
                    break;
            }
        }
    }
}
