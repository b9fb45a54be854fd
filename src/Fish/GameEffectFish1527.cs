///
/// 弹弹包效果
///
using UnityEngine;
using DG.Tweening;

namespace Fish
{
    /// <summary>
    /// 弹弹包
    /// </summary>
    public class GameEffectFish1527 : GameEffectBossBaseBridaNo
    {
        /// <summary>
        /// Taken from the newest effect prefab; its world position is where the ring coins spawn.
        /// </summary>
        private GameEffectPositionNode gameEffectPositionNode;
        /// <summary>
        /// Upper bound for fakeCoinOnModelPositionTimer; the coin loop stops once the timer exceeds
        /// it.
        /// </summary>
        private float fakeCoinOnModelPositionTime = 3f;

        /// <summary>
        /// 飘钱时间
        /// </summary>
        private float fakeCoinOnModelPositionTimer = 0f;

        protected override void _DieEventRound()
        {
            base._DieEventRound();
        }


        /// <summary>
        /// 播放模型上的特效
        /// </summary>
        protected override void _ModelEffect() 
        {
            // The counter rises before anything else, so on the nth call roundCounter is n.
            roundCounter++;

            // From round awakeRound on, the effect lives roundTime plus awakeRaiseTime. With
            // awakeRound 3, rounds 3 and later get the longer time.
            float livingTime = (awakeRound - 1 < roundCounter) ? (roundTime + awakeRaiseTime) : roundTime;

            GameObject effectGO = Asset.LoadPrefab(transform, "effect", effectPrefab, true);
            if (effectGO == null)
            {
                return;
            }

            effectGO.RunAction(GAction.Sequence(
                GAction.DelayTime(explodeTime),
                GAction.CallFunc(() => {
                    _ExplodeEffect();
                }),
                GAction.DelayTime(explodeFishDieDelayTime),
                GAction.CallFunc(() => { _CaleExplodeFish(); })
            ));

            // The shake starts at 0.7 s and lasts explodeTime. The camera zoom runs at explodeTime
            // minus 1.2 s after the effect starts.
            effectGO.RunAction(GAction.Sequence(
                GAction.DelayTime(0.7f),
                GAction.CallFunc(() => {
                    GameEffect.inst.ScreenShakeCustomize(explodeTime, 0.05f);
                }),
                GAction.DelayTime(explodeTime - 1.9f),
                GAction.CallFunc(() => {
                    CameraScaleEffect();
                })
            ));

            // Earlier rounds are destroyed after livingTime. The final round fades out 1.5 s later
            // and removes itself, unless the disappear event removes it first.
            if (roundCounter < round)
            {
                Destroy(effectGO, livingTime);
            }

            if (roundCounter >= round) 
            {
                effectGO.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime(livingTime+1.5f),
                        GAction.BlendTo(1,0),
                        GAction.RemoveSelf()
                        )
                    );
            }

            if (roundCounter == 1 && Random.Range(0, 2) > 1f) 
            {
                effectGO.transform.localPosition = new Vector3(0, 700, -400);
                effectGO.RunAction(
                    GAction.Sequence(
                        GAction.MoveTo(3, new Vector3(0, 0, -400))
                        )
                    );
            }

            OnModelEffectFinish();

            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus", false, null);

            gameEffectPositionNode = effectGO.GetComponentInChildren<GameEffectPositionNode>();
            // Starts the coin loop 0.3 s in with the timer at its current value, normally 0.
            Invoke("PlayFakeCoinOnModelPosition", 0.3f);
        }

        protected override  GameObject _ExtendModelEffect( ) 
        {
            GameObject effectExtendGo = base._ExtendModelEffect();
            effectExtendGo.RunAction(GAction.Sequence(
                GAction.DelayTime(1f),
                GAction.CallFunc(() => {
                    GameEffect.inst.ScreenShakeCustomize(extendExplodeTime, 0.05f);
                }),
                GAction.DelayTime(extendExplodeTime - 1f),
                GAction.DelayTime(0.5f),
                GAction.CallFunc(() => {
                    GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 4, 3, 100f, false, true);
                }),
                GAction.DelayTime(0.7f),
                GAction.CallFunc(() => {
                    GameEffectFakeCoin.Inst().PlayFishPos(seatId, 6, 3);
                    GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 3, 2, 100f, false, false);
                })
            ));

            // Rebinding the node and starting the timer at 1.5 shortens the loop: at 0.15 per tick
            // it places about 11 coins instead of about 21 from 0.
            gameEffectPositionNode = effectExtendGo.GetComponentInChildren<GameEffectPositionNode>();
            Invoke("PlayFakeCoinOnModelPosition", 0.4f);
            fakeCoinOnModelPositionTimer = 1.5f;
            return effectExtendGo;
        }

        private void PlayFakeCoinOnModelPosition()
        {
            if (gameEffectPositionNode == null)
                return;
            // Resetting to 0 on exit lets the next model effect run a full loop.
            if (fakeCoinOnModelPositionTimer > fakeCoinOnModelPositionTime)
            {
                fakeCoinOnModelPositionTimer = 0f;
                return;
            }
                
            // Each call advances the timer 0.15 and reschedules itself 0.15 s later, so the timer
            // tracks real elapsed time.
            fakeCoinOnModelPositionTimer += 0.15f;

            var pos = (Vector2)gameEffectPositionNode.transform.position;
            GameEffectFakeCoin.Inst().PlayRandomPosRingSingle(seatId, pos * 100, 0.0f, false, true);
            Invoke("PlayFakeCoinOnModelPosition", 0.15f);
        }

        /// <summary>
        /// Looks up Root3D by name on every call. It zooms it to 2x over 1 s, snaps back over 0.1
        /// s, then shakes the screen for 2 s.
        /// </summary>
        protected void CameraScaleEffect()
        {
            GameObject.Find("Root3D").RunAction(
                GAction.Sequence(
                    GAction.ScaleTo(1f, 2, 2, 1).Ease(EaseType.CubicOut),
                    GAction.ScaleTo(0.1f, 1, 1, 1),
                    GAction.CallFunc(()=> { GameEffect.inst.ScreenShakeCustomize(2f, 0.1f); })
                )
            );
        }

        protected override void OnEventBOSSEvent(params object[] arr)
        {
            string eventName = (string)arr[0];

            // Only the final round's disappear event destroys the object passed in arr[1]; earlier
            // rounds rely on their timed Destroy.
            if (eventName == "1527_jineng1_disappare")
            {
                if (roundCounter == round)
                {
                    GameObject go = (GameObject)arr[1];
                    if (go != null)
                    {
                        Destroy(go);
                    }
                        
                }
            }
        }
    }
}
