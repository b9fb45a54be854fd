/*
 * Replaces the per-round model effect: each call advances roundCounter, spawns the model prefab,
 * fires the explosion and fish-kill callbacks at the shared timings, and removes the model when
 * its round ends.
 */
using UnityEngine;

namespace Fish
{
    using static GAction;

    public class GameEffectFish1503 : GameEffectBossBase
    {
        protected override void _ModelEffect()
        {
            roundCounter++;
            GameObject modeGo = Asset.LoadPrefab(this.transform, "effect", this.effectPrefab);
            if (modeGo == null)
            {
                UnityEngine.Debug.LogWarning("modelGo == null : " + fishId);
                return;
            }

            // Rounds alternate direction: round 1 turns 0 degrees, round 2 turns 180, and round 3
            // turns 360.
            modeGo.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, (roundCounter - 1) * 180);

            modeGo.RunAction(Sequence(
                DelayTime(explodeTime),
                CallFunc(() => _ExplodeEffect()),
                DelayTime(explodeFishDieDelayTime),
                CallFunc(()=> _CaleExplodeFish()),
                DelayTime(roundTime - explodeTime - explodeFishDieDelayTime),
                RemoveSelf()));

            Animator ani = modeGo.GetComponentInChildren<Animator>();
            // Slows the model animation to 0.15 at 1.2 s, then speeds it to 1.5 with the bark
            // sound at 1.9 s.
            modeGo.RunAction(Sequence(
                DelayTime(1.2f),
                CallFunc(()=> { ani.speed = 0.15f; }),
                DelayTime(0.7f),
                CallFunc(()=> { ani.speed = 1.5f; Audio.PlayEffect("boss_1503_bark", true, this.gameObject); })
                ));

            OnModelEffectFinish();

            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
        }
    }
}
