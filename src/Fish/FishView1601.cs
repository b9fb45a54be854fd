using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class FishView1601 : FishView
    {
        /// <summary>
        /// The listener is active only while the component is enabled, so a disabled view ignores
        /// HP updates.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Listen("big_monster_update_hp", OnEvtUpdateHp);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("big_monster_update_hp", OnEvtUpdateHp);
        }

        /// <summary>
        /// Handles a big monster HP change: it finds this fish's UI position and plays the HP-loss
        /// display together with a burst of particle, flash, firework and screen-shake effects
        /// there.
        /// </summary>
        private void OnEvtUpdateHp(params object[] arr)
        {
            // Index 2 holds the current HP and index 1 the previous HP. Both are parsed from their
            // string form, so a non-numeric value throws a FormatException.
            long cur_hp = long.Parse(arr[2].ToString());
            long last_hp = long.Parse(arr[1].ToString());

            Vector2 pos = GameView.inst.GetFishPosUI(fishId);

            GameEffect.inst.BeastLoseHp(pos, cur_hp, last_hp);
            GameEffect.inst.Star_Particle_Big(pos);
            GameEffect.inst.Smoke_Particle(pos,2.5f);
            GameEffect.inst.Explode_Flash(pos,2.5f);
            GameEffect.inst.ScreenShake_3();
            GameEffect.inst.Firework_Particle(pos, 1.3f);
            GameEffect.inst.Firework_Blue(pos, 1.3f);
        }

        public override void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            // Only a normal death switches to the run animation; other reasons leave the fish
            // unchanged.
            if (reason == Const.DIE_REASON_NORMAL)
            {
                animatorBone.Play("run");
            }
        }
    }
}
