/*
 * Runs a boss's repeated skill rounds and its final extended attack. Each round counts itself,
 * spawns the skill effect mirrored on alternate rounds, times the explosion and fish kills, zooms
 * the camera and passes control to OnModelEffectFinish to schedule the next step. The extended
 * round chains explosion, fake coin showers and black-mask removal on a fixed timeline. The awake
 * effect announces the awake state and swaps the fight music for its awake version.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectFish1529 : GameEffectBossBaseBridaNo
    {
        protected override void _DieEventRound()
        {
            base._DieEventRound();
        }

        protected override void _ModelEffect()
        {
            roundCounter++;
            // Rounds from awakeRound onward last awakeRaiseTime longer; the awake test uses the
            // counter after it has been incremented.
            float intervalRoundTime = awakeRound - 1 < roundCounter ? roundTime + awakeRaiseTime : roundTime;
            GameObject effectObj = Asset.LoadPrefab(transform, "effect", effectPrefab, true);
            if (effectObj == null)
                return;

            // Odd rounds flip the effect horizontally: round 1 gives scale x -1, round 2 gives +1,
            // so successive attacks alternate sides.
            float dir = roundCounter % 2 == 0 ? 1 : -1;
            effectObj.transform.localScale = new Vector3(dir, 1f, 1f);

            // The last delay makes the effect remove itself at intervalRoundTime - 2 s after it
            // was spawned. For example, with an 8 s interval it is removed at 6 s, whatever
            // explodeTime and the kill delay are.
            effectObj.RunAction(GAction.Sequence(
                GAction.DelayTime(explodeTime),
                GAction.CallFunc(() =>
                {
                    _ExplodeEffect();
                }),
                GAction.DelayTime(explodeFishDieDelayTime),
                GAction.CallFunc(() =>
                {
                    _CaleExplodeFish();
                }),
                GAction.DelayTime(intervalRoundTime - explodeTime - explodeFishDieDelayTime - 2f),
                GAction.CallFunc(() =>
                {
                }),
                GAction.RemoveSelf()
            ));
            CameraScaleEffect();
            // Called right away rather than after the sequence, so the next round is scheduled
            // from the moment this one starts.
            OnModelEffectFinish();
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
        }

        protected override GameObject _ExtendModelEffect()
        {
            // Counts as a round even when the prefab fails to load and the method returns null.
            roundCounter++;

            GameObject effectObj = Asset.LoadPrefab(transform, "effect", extendEffectPrefab, true);
            if (effectObj == null)
                return null;

            // Timeline from spawn: explosion, kills and a 4 s shake at 5 s; a fake coin burst at
            // 5.4 s; a second burst plus an averaged spread at 6.4 s; the black mask is removed at
            // 12.0 s, and then the effect removes itself.
            effectObj.RunAction(GAction.Sequence(
                GAction.DelayTime(5f),
                GAction.CallFunc(() =>
                {
                    _ExplodeEffect();
                    _CaleExplodeFish();
                    GameEffect.inst.ScreenShakeCustomize(4f, 0.05f);
                }),
                GAction.DelayTime(0.4f),
                GAction.CallFunc(() =>
                {
                    GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6f, 2f, false, true);
                }),
                GAction.DelayTime(1f),
                GAction.CallFunc(() =>
                {
                    GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6f, 2f, false, false);
                    GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 4, 3, 100f, false, false);
                }),
                GAction.DelayTime(5.6f),
                GAction.CallFunc(() =>
                {
                    DisPlayBlackMask();
                }),
                GAction.RemoveSelf()
            ));
            OnModelEffectFinish();
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus_last");
            return effectObj;
        }

        protected void CameraScaleEffect()
        {
            // After a 0.5 s wait, the scene root swells slightly, eases back, zooms to double
            // scale, and snaps back in 0.1 s; it ends with a 2 s shake.
            GameObject.Find("Root3D").RunAction(GAction.Sequence(
                GAction.DelayTime(0.5f),
                GAction.ScaleTo(1.2f, 1.1f, 1.1f, 1f).Ease(EaseType.CubicOut),
                GAction.ScaleTo(0.8f, 1f, 1f, 1f).Ease(EaseType.CubicOut),
                GAction.ScaleTo(0.9f, 2f, 2f, 1f).Ease(EaseType.CubicOut),
                GAction.ScaleTo(0.1f, 1f, 1f, 1f),
                GAction.CallFunc(() =>
                {
                    GameEffect.inst.ScreenShakeCustomize(2f, 0.1f);
                })
            ));
        }

        protected override void CameraEffect()
        {
            GameEffect.inst.ScreenShakeCustomize(1.5f, 0.1f);
        }

        /// <summary>
        /// The music swap waits 0.5 s after the awake event, and the screen effect follows at 0.7
        /// s.
        /// </summary>
        protected override void PlayAwakeEffect()
        {
            EventCenter.Trigger("boss_awake", fishId);
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(0.5f),
                GAction.CallFunc(() =>
                {
                    EventCenter.Trigger("special_game_music_end", fightMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusicAwake);
                })
            ));
            Invoke("PlayScreenEffect", 0.7f);
        }
    }
}
