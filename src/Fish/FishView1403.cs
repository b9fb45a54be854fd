/*
 * Hammer boss view: hits flash the body and weapon, and a timeout destroys it at once. A bullet
 * death plays the body's state-1 animation at full speed with the death sound, then destroys the
 * object after three seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace Fish
{
    // 锤子
    public class FishView1403 : FishView
    {
        public GameObject weaponSmr;

        public override void Die(int reason, int seatId = 0, System.Collections.Generic.List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case Fish.FISH_DIE_REASON_TIMEOUT:
                    Destroy(gameObject);
                    break;
                case Fish.FISH_DIE_REASON_BULLET:
                    _DieEffect();
                    break;
            }
        }

        public override void OnBulletHit()
        {
            if (bone != null)
            {
                bone.RunAction(GAction.Flash());
            }

            if (weaponSmr != null)
            {
                weaponSmr.RunAction(GAction.Flash());
            }
        }

        private void _DieEffect()
        {
            Debug.Log("hammer_DieEffect");

            animatorBone.SetInteger("state", 1);
            // Forces normal speed so the death state plays even if the animator was slowed or
            // stopped earlier.
            animatorBone.speed = 1;

            Audio.PlayEffect("boss_crab_death");
            Destroy(gameObject, 3);
        }


    }
}
