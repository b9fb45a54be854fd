/*
 * Boss fish view whose bullet hits flash only the body. A timeout destroys it at once, while a
 * bullet death only sets the body animator speed back to 1 and plays the death sound, without
 * destroying the object here.
 */
using System.Collections.Generic;
using UnityEngine;



namespace Fish
{
    public class FishView1409 : FishView
    {
        public GameObject fishEff;
        public GameObject saoguang;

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
           
        }

        private void _DieEffect()
        {
            
            // Speed 1 lets the body animation run again if it had been stopped.
            animatorBone.speed = 1;

            Audio.PlayEffect("boss_crab_death");

        } 
    }
}
