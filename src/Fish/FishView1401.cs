/*
 * Boss fish view with a separate weapon mesh and drill animator. Bullet hits flash both body and
 * weapon, and a bullet death switches both animators to state 1, plays the death sound and removes
 * the object after three seconds. A timeout removes it at once.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Fish
{
    public class FishView1401 : FishView
    {

        public GameObject weaponSmr;
        public Animator dirllAni;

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

        /// <summary>
        /// Replaces the base hit reaction with a flash on whichever of the two objects is assigned.
        /// </summary>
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
           animatorBone.SetInteger("state", 1);
            dirllAni.SetInteger("state", 1);
            Destroy (gameObject, 3);

            Audio.PlayEffect("boss_crab_death");

        }


    }
}
