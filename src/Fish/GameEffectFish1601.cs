/*
 * Handles the catch event for one boss. Events for other fish ids are ignored, and only result 3
 * plays the catch presentation and opens the settle box; any other result destroys this effect.
 */
using UnityEngine;

namespace Fish
{

    public class GameEffectFish1601 : GameEffectBossBase
    {
        protected override void OnEventCatchBoss(params object[] arr)
        {
            if ((int)arr[3] != fishId)
            {
                return;
            }
            var catchResult = (int)arr[0];
            seatId = (int)arr[1];
            catchWeaponId = (int)arr[5];
            // The box id is read only when the event has a twelfth entry; otherwise boxId keeps
            // its value.
            if (arr.Length > 11)
            {
                boxId = (int)arr[11];
            }
            if (catchResult == 3)
            {
                BossShake();
                GameEffect.inst.GoldBigExplode(fishView);
                Audio.PlayEffect("boss_" + fishView.fishResId + "_shout", true, gameObject);
                EventCenter.Trigger("special_game_music_end", "bg_boss_coming");
                GameEffectSettleBox.GetSettleBox(boxId, 0);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

}
