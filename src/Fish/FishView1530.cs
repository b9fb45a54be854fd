/*
 * Drives a large boss along one of five path ids. Each path sets its own body clip, depth offset,
 * facing and visible escort fish, and the clip starts at the point that matches path progress.
 * Facing differs for seats above 2. Escort effects are hidden, then shown again one frame later
 * through a coroutine. Bullet and terminate deaths play the exit animation on the shared
 * GameEffectFish1530.cloud and destroy it after two seconds; timeouts do this only for path 2835.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

namespace Fish{
    public class FishView1530: FishView{
        public Animator effectAnimator;

        public GameObject[] smallFishes;

        public GameObject[] smallFishEffects;

        /// <summary>
        /// Kept from Init because Die needs it to decide whether a timeout ends the cloud.
        /// </summary>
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

            // Path ids outside these five start no clip and leave the bone's position and facing
            // as they were.
            if(pathId == 2819){
                Path_1(interpolation);
            }else if(pathId == 2820){
                Path_2(interpolation);
            }else if(pathId == 2821){
                Path_3(interpolation);
            }else if(pathId == 2834){
                Path_4(interpolation);
            }else if(pathId == 2835){
                Path_5(interpolation);
            }

            // Resets the perspective camera's animator to its default state, whatever the path.
            UI.perspectiveCamera.GetComponent<Animator>().Play("default");
        }

        //路径1
        private void Path_1(float interpolation){
            animatorBone.Play("move_1", 0, interpolation);

            // Moves the bone 20 units along local z; other paths use 25 or 30.
            bone.transform.localPosition = new Vector3(0,0,20);

            ShowSmallFishes();

            HideSmallFishEffects();

            StartCoroutine(ShowSmallFishEffects());
            //调整朝向
            if(Game.seatId > 2){
                // Only seats above 2 get a set facing here; other seats keep the bone's current
                // rotation.
                bone.transform.localRotation = Quaternion.Euler(new Vector3(0,180,180));
            }
        }

        //路径2
        private void Path_2(float interpolation){
            animatorBone.Play("move_1", 0, interpolation);

            // Facing is set for every seat and then replaced for seats above 2, so the two seat
            // groups face opposite ways.
            bone.transform.localRotation = Quaternion.Euler(new Vector3(0,180,180));

            bone.transform.localPosition = new Vector3(0,0,20);

            ShowSmallFishes();

            HideSmallFishEffects();

            StartCoroutine(ShowSmallFishEffects());
            //调整朝向
            if(Game.seatId > 2 ){
                bone.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
            }
        }

        //路径3
        private void Path_3(float interpolation){
           
            // On this path the seat groups take different clips instead of a different rotation.
            if(Game.seatId > 2 ){
                animatorBone.Play("move_2", 0, interpolation);
            }else{
                animatorBone.Play("move_3", 0, interpolation);
            }

            bone.transform.localPosition = new Vector3(0,0,25);

            HideSmallFishes();

            HideSmallFishEffects();

            // Only this path shakes the screen, and its escorts and their effects stay hidden.
            GameEffect.inst.ScreenShakeCustomize(4.0f, 0.07f);
        }

        //路径4
        private void Path_4(float interpolation){
            animatorBone.Play("move", 0, interpolation);

            bone.transform.localPosition = new Vector3(0,0,30);

            bone.transform.localRotation = Quaternion.Euler(new Vector3(0,180,180));
           
            if(Game.seatId > 2 ){
                bone.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
            }

            ShowSmallFishes();

            HideSmallFishEffects();
            
            StartCoroutine(ShowSmallFishEffects());
        }

        //路径5
        private void Path_5(float interpolation){
            animatorBone.Play("move", 0, interpolation);

            bone.transform.localPosition = new Vector3(0,0,30);

            bone.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
           
            if(Game.seatId > 2 ){
                bone.transform.localRotation = Quaternion.Euler(new Vector3(0,180,180));
            }

            ShowSmallFishes();

            HideSmallFishEffects();
            
            StartCoroutine(ShowSmallFishEffects());
        }

        private IEnumerator ShowSmallFishEffects(){
            // Waiting one frame after the hide calls means each effect object is enabled again on
            // a later frame, rather than switched off and on at once.
            yield return null;

            ShowSmallFishesEffects();
        }

        private void HideSmallFishes(){
            for (int i = 0; i < smallFishes.Length; i++)
            {
                smallFishes[i].SetActive(false);
            }
        }

        private void ShowSmallFishes(){
            for (int i = 0; i < smallFishes.Length; i++)
            {
                smallFishes[i].SetActive(true);
            }
        }

        private void HideSmallFishEffects(){
            // smallFishEffects needs at least as many entries as smallFishes, because its loop
            // bound comes from smallFishes.
            for (int i = 0; i < smallFishes.Length; i++)
            {
                smallFishEffects[i].SetActive(false);
            }
        }

        private void ShowSmallFishesEffects(){
            for (int i = 0; i < smallFishes.Length; i++)
            {
                smallFishEffects[i].SetActive(true);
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
                effectAnimator.speed = 1;
            }
        }

        //3击中 2超时 1消失
        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case Fish.FISH_DIE_REASON_TIMEOUT:
                    // Only path 2835 ends the shared cloud on timeout; other paths leave it.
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
                    // Ids above 1500 freeze in their current pose by stopping the animators; lower
                    // ids instead make sure the animators are enabled.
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

                    // Runs after the sound; the deferred Destroy leaves the cloud in place for two
                    // seconds while its exit clip plays.
                    if(GameEffectFish1530.cloud != null)
                    {
                        GameEffectFish1530.cloud.GetComponent<Animator>().Play("exit");
                        Destroy(GameEffectFish1530.cloud, 2);
                    }
                    break;
                case Fish.FISH_DIE_REASON_TERMINATE:
                    // Fades the boss through a BlendTo action and ends the cloud the same way as a
                    // bullet death.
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
