/*
 * Runs a boss's skill rounds with the same alternating-prefab round logic as its sibling sweep
 * boss. Each round loads the effect variant for its parity, explodes, applies fish kills and then
 * removes itself. It sets no Update loop of its own, returns no extended effect, and leaves
 * caught-fish handling to the base class.
 */
using UnityEngine;

namespace Fish
{
    public class GameEffectFish1531 : GameEffectBossBaseRole
    {
        private float killFishTotalTime = 1f;
        private bool startKillFish;
        private float killFishTimer;
        private GameEffectPositionNode[] nodes;
        private int fakeNodeCounter = 0;
        public static GameObject cloud = null;
        private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<MsgCommonItem>> catchFishes = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<MsgCommonItem>>();

        protected override void Init()
        {
            base.Init();
            bigWinDelayTime = 3.5f;
        }

        protected override void _ModelEffect()
        {
            roundCounter++;

            // Odd rounds load effectPrefab and even rounds its "_1" variant.
            string modelEffectPrefab = roundCounter % 2 == 1 ? effectPrefab : effectPrefab + "_1";
            GameObject modelGo = Asset.LoadPrefab(transform, "effect", modelEffectPrefab, true);
            if (modelGo == null)
                return;
            float intervalRoundTime = awakeRound - 1 < roundCounter ? roundTime + awakeRaiseTime : roundTime;

            modelGo.RunAction(GAction.Sequence(
                GAction.DelayTime(explodeTime),
                GAction.CallFunc(() =>
                {
                    _ExplodeEffect();
                    nodes = modelGo.GetComponentsInChildren<GameEffectPositionNode>();
                    // The flag and nodes are only set here.
                    startKillFish = true;
                }),
                GAction.DelayTime(explodeFishDieDelayTime),
                GAction.CallFunc(() =>
                {
                    _CaleExplodeFish();
                }),
                GAction.DelayTime(intervalRoundTime - explodeTime - explodeFishDieDelayTime),
                GAction.RemoveSelf()
            ));
            OnModelEffectFinish();
            GameEffect.inst.ScreenShakeCustomize(2f, 0.07f);
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
        }

        protected override void _ExplodeEffect()
        {
            base._ExplodeEffect();
            CameraEffect();
        }

        /// <summary>
        /// Returns null, so this boss has no extended-round effect object.
        /// </summary>
        protected override GameObject _ExtendModelEffect()
        {
            return null;
        }

        protected override void DealSmallFishDie(System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<MsgCommonItem>> catchFishes)
        {
            base.DealSmallFishDie(catchFishes);
        }
    }
}
