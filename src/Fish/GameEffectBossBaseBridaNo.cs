/*
 * Sets up the BridaNo boss effect: after base setup it replaces the five music clip names and the
 * big-win delay, then plays a swim sound built from fishResId two seconds later.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectBossBaseBridaNo : GameEffectBossBaseRole
    {
        protected override void Init()
        {
            base.Init();

            bgMusic = "bridano_bg_boss_coming";
            fightMusic = "bridano_boss_event_start";
            fightEndMusic = "bridano_boss_event_end";
            fightMusicAwake = "bridano_boss_event_start_awake";
            fightEndMusicAwake = "bridano_boss_event_end_awake";
            bigWinDelayTime = 2.5f;

            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(2), GAction.CallFunc(delegate ()
            {
                Audio.PlayEffect("swim_" + fishResId);
            })));
        }
    }
}
