/*
 * Path-driven boss view without escort fish. Init stores the path id, starts a body clip at the
 * point that matches path progress for paths 2836 to 2839, and resets the camera animator. Freeze
 * and Unfreeze pause and resume an optional effect animator. Die ends the shared cloud held by
 * GameEffectFish1530 on bullet and terminate deaths, and on timeout only when the stored path id
 * is 2835.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

namespace Fish{
    public class FishView1531: FishView{
        public Animator effectAnimator;

        private int pathId = 0;
        
        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);

            this.pathId = pathId;

            //播放路径动画
            var elapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var path = Path.Get(pathId);
            var duration = path.times[path.times.Count - 1];
            var interpolation = (float)((elapse - enterTime) / duration);

            // 2836 and 2837 both play move_1 with no change to position or facing; ids outside
            // 2836 to 2839 start no clip.
            if(pathId == 2836){
                Path_1(interpolation);
            }else if(pathId == 2837){
                Path_2(interpolation);
            }else if(pathId == 2838){
                Path_3(interpolation);
            }else if(pathId == 2839){
                Path_4(interpolation);
            }

            UI.perspectiveCamera.GetComponent<Animator>().Play("default");
        }


        private void Path_1(float interpolation){
            animatorBone.Play("move_1", 0, interpolation);
        }

        private void Path_2(float interpolation){
            animatorBone.Play("move_1", 0, interpolation);
       }

        private void Path_3(float interpolation){
           
            // Seat groups get different clips; the bone is then pushed 25 units along local z and
            // the screen shakes.
            if(Game.seatId > 2 ){
                animatorBone.Play("move_2", 0, interpolation);
            }else{
                animatorBone.Play("move_3", 0, interpolation);
            }

            bone.transform.localPosition = new Vector3(0,0,25);

            GameEffect.inst.ScreenShakeCustomize(4.0f, 0.07f);
         }

        private void Path_4(float interpolation){
            animatorBone.Play("move", 0, interpolation);

            bone.transform.localPosition = new Vector3(0,0,30);

            // Facing is set for all seats, then reversed for seats above 2.
            bone.transform.localRotation = Quaternion.Euler(new Vector3(0,180,180));
           
            if(Game.seatId > 2 ){
                bone.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
            }
         }

        private void Path_5(float interpolation){
            animatorBone.Play("move", 0, interpolation);

            bone.transform.localPosition = new Vector3(0,0,30);

            bone.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
           
            if(Game.seatId > 2 ){
                bone.transform.localRotation = Quaternion.Euler(new Vector3(0,180,180));
            }
        }

        public override void Freeze()
        {
            base.Freeze();
            // Skipped when no effect animator is assigned.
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
                effectAnimator.speed = 1;
            }
        }

        //3击中 2超时 1消失
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case Fish.FISH_DIE_REASON_TIMEOUT:
                    if (this.pathId == 2835)
                    {
                        if(GameEffectFish1530.cloud != null)
                        {
                            GameEffectFish1530.cloud.GetComponent<Animator>().Play("exit");
                            Destroy(GameEffectFish1530.cloud, 2);
                        }
                    }
                    break;
                case Fish.FISH_DIE_REASON_BULLET:
                    // Above 1500 the body and shadow stop in their current pose; otherwise the
                    // animators are only enabled.
                    if (fishResId > 1500)
                    {
                        //停止本身的动画
                        animatorBone.speed = 0;
                        if (animatorShadow)
                        {
                            //停止本身的投影
                            animatorShadow.speed = 0;
                        }
                    }
                    else
                    {
                        animatorBone.enabled = true;//金猪鱼不报错暂时用此写法
                        if (animatorShadow)
                        {
                            animatorShadow.enabled = true;
                        }
                    }
                    DieAudioEffect(seatId);

                    // The cloud plays exit and is destroyed two seconds later, so its exit clip
                    // has time to run.
                    if(GameEffectFish1530.cloud != null)
                    {
                        GameEffectFish1530.cloud.GetComponent<Animator>().Play("exit");
                        Destroy(GameEffectFish1530.cloud, 2);
                    }
                    break;
                case Fish.FISH_DIE_REASON_TERMINATE:
                    // A fade runs on this object while the shared cloud is ended the same way as
                    // on a bullet death.
                    gameObject.RunAction(GAction.BlendTo(2, 0));
                    if(GameEffectFish1530.cloud != null)
                    {
                        GameEffectFish1530.cloud.GetComponent<Animator>().Play("exit");
                        Destroy(GameEffectFish1530.cloud, 2);
                    }
                    break;
            }
        }
        
    }
}
