/*
 * Golden pig view that reacts only to bullet deaths, playing its talk sound and switching the body
 * animator to state 1 at full speed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class FishView1509 : FishView
    {

        public override void Die(int reason, int seatId = 0, System.Collections.Generic.List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case Fish.FISH_DIE_REASON_BULLET:
                    Audio.PlayEffect("golden_pig_talk");
                    animatorBone.SetInteger("state",1);
                    // Speed 1 together with enabling lets the state change play even if the
                    // animator had been stopped.
                    animatorBone.speed = 1;
                    animatorBone.enabled = true;//金猪鱼不报错暂时用此写法
                    break;
            }
        }
    }
}
