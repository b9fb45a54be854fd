/*
 * Boss fish view that carries a bomb object. A bullet death hides the bomb, shows its effect
 * object and switches the body animator to state 1 with the death sound, while a timeout destroys
 * the object at once. Hits flash the body and the weapon.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class FishView1402 : FishView
    {
        public Transform sbombTran;

        public Transform sbombEffectTran;

        public Animator sbombAni;

        public Animator sbombEffectAni;

       public GameObject weaponSmr;

        public override void Die(int reason, int seatId = 0, System.Collections.Generic.List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case Fish.FISH_DIE_REASON_TIMEOUT:
                    Destroy(gameObject);
                    break;
                // The bomb is swapped for its effect before the death animation starts; this path
                // does not destroy the object here.
                case Fish.FISH_DIE_REASON_BULLET:
                    sbombTran.gameObject.SetActive(false);
                    sbombEffectTran.gameObject.SetActive(true);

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
           animatorBone.SetInteger("state", 1);


            Audio.PlayEffect("boss_crab_death");

        }


    }
}
