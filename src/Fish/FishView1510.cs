/*
 * Eel boss view that times its exit animation to end as the path ends. Init works out how long
 * remains before the exit must start. Update adds up frame time until then and crossfades once
 * into the exit state. Bullet deaths play the seat's death sound, and termination runs a fade
 * action.
 */
using UnityEngine;

namespace Fish
{
    //! boss电鳗
    public class FishView1510 : FishView
    {
        public GameObject fireEffectBone;
        public GameObject hurtEffectGo;

        //!出场时间（播放动画的时间）
        private float waveTime;
        private float exitTime = 0f;
        private float timer = 0f;
        private bool isExit = false;

        /// <summary>
        /// Seconds reserved for the exit clip at the end of the path.
        /// </summary>
        private float exitAnimationTime = 5.67f;
        private string exitAnimationName = "exit";
        private string enterAnimationName = "enter";

        public override void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            base.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            var elapse = (float)Utils.GetServerTimeElapse(frozenTime);
            var path = Path.Get(pathId);
            waveTime = path.times[path.times.Count - 1];
            // E.g. a 60 s path joined 10 s late gives 60 - 10 - 5.67 = 44.33 s of local time
            // before the exit starts; a negative result starts the exit on the first Update.
            exitTime = (float)(waveTime - (elapse - enterTime) - exitAnimationTime);
        }
        private void Update()
        {
            // isExit makes the exit crossfade happen only once.
            if (isExit)
            {
                return;
            }
            timer += Time.deltaTime;

            if (timer < exitTime)
            {
                return;
            }

            PlayExitAni();
        }
        //播放离开动画
        private void PlayExitAni()
        {
            isExit = true;
            animatorBone.CrossFade(exitAnimationName, 0.1f);
        }
        public override void Die(int reason, int seatId = 0, System.Collections.Generic.List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case Fish.FISH_DIE_REASON_BULLET:
                    DieAudioEffect(seatId);
                    break;
                case Fish.FISH_DIE_REASON_TERMINATE:
                    gameObject.RunAction(GAction.BlendTo(2, 0));
                    break;
            }
        }
    }
}
