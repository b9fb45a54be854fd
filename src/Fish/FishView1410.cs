/*
 * Electric eel boss view that destroys its object at once on both timeout and bullet death; other
 * reasons do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    //! boss电鳗
    public class FishView1410 : FishView
    {
        //! 鱼盘光效果
        public GameObject FishPlateGo;


        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                //超时
                case Fish.FISH_DIE_REASON_TIMEOUT:
                    Destroy(gameObject);
                    break;
                //被子弹杀死
                case Fish.FISH_DIE_REASON_BULLET:
                     Destroy(gameObject);
                    break;
            }
        }

        /// <summary>
        /// 死亡动画
        /// </summary>
        private void _DieEffect()
        {
            // Switches the body animator to state 1, then destroys the object three seconds later
            // so the animation has time to play.
            animatorBone.SetInteger("state", 1);
            Destroy(gameObject, 3);
        }
    }
}
