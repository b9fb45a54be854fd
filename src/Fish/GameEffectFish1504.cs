/*
 * Runs a boss whose bonus plays as a chain of rounds. _DieEventRound brings in the carrier and
 * score panel and starts _ModelEffect; each _ModelEffect call schedules the next one roundTime
 * later until roundCounter reaches round, and it rotates its model per round through
 * _CalcRotation. The last round schedules the ending: music stop, panel recovery, the boss_end
 * event, the big win for the local seat and a rating. A five-round boss swaps its fifth round for
 * _ModelEffectExtended, a longer finale with its own ending.
 */
using UnityEngine;

namespace Fish
{
    using static GAction;

    public class GameEffectFish1504 : GameEffectBossBase
    {
        
            
        /// <summary>
        /// The carrier and panel appear at 1.5 s and the first round starts at 4.5 s; the trailing
        /// delay in the nested sequence schedules nothing further.
        /// </summary>
        protected override void _DieEventRound()
        {
            Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);

            gameObject.RunAction(Sequence(
                DelayTime(2.5f - 1.0f),
                CallFunc(()=> {
                    
                    _CarrierEffect(fishPos);
                    _CarrierBallPanel();
                    
                }),
                DelayTime(3),
                Sequence(
                    CallFunc(() =>
                    {
                        _ModelEffect();
                    }),
                    DelayTime(roundTime)
                    )
                ));

        }

        private float extendRoundTime = 6.25f;

        protected override void _ModelEffect()
        {
            roundCounter++;

            GameObject modeGo = Asset.LoadPrefab(this.transform, "effect", this.effectPrefab);
            if (modeGo == null)
            {
                UnityEngine.Debug.LogWarning("modelGo == null : " + fishId);
                return;
            }

            modeGo.transform.localPosition = Vector2.zero;
            modeGo.transform.localEulerAngles = _CalcRotation();

            // The final round explodes 0.1 s later than the others; the model fades out over 1 s
            // after the fish kill and then removes itself.
            modeGo.RunAction(Sequence(
                DelayTime(roundCounter < round ? explodeTime : explodeTime + 0.1f),
                CallFunc(() => _ExplodeEffect()),
                DelayTime(0.1f),
                CallFunc(() => _CaleExplodeFish()),
                DelayTime(1.0f),
                BlendTo(1.0f, 0),
                RemoveSelf()
                ));

            // Chains the rounds: after roundTime the next round starts while roundCounter is below
            // round. Round 4 of a five-round boss leads into the extended finale instead, so
            // roundCounter stops at 4 and the ending below never runs for that boss.
            this.gameObject.RunAction(Sequence(
                DelayTime(roundTime),
                CallFunc(()=> {
                    if (roundCounter == 4 && round == 5)
                    {
                        _ModelEffectExtended();
                    }
                    else if (roundCounter < round)
                    {
                        _ModelEffect();
                    }
                })
                ));
                
            Audio.PlayEffect("boss_1504_bonus");
            // Ending for the last round: music and panel close at roundTime + 2 s, the local
            // seat's big win follows 2.5 s later, the rating 2.5 s after that, and then this
            // object is removed.
            if (roundCounter == round)
            {
                this.gameObject.RunAction(Sequence(
                    DelayTime(roundTime + 2.0f),
                    CallFunc(()=> {
                        BGMusicEnd();
                        _PanelRecovery();
                        EventCenter.Trigger("boss_end", new object[] { fishId, fishResId });
                        
                    }),
                    DelayTime(2.5f),
                    CallFunc(() =>
                    {
                        if (seatId == Game.seatId)
                        {
                            GameEffect.inst.BigWin(gain, evtId, boxId);
                        }
                    }),
                    DelayTime(2.5f),
                    CallFunc(()=> {
                        GetRating();
                    }),
                    RemoveSelf()
                    ));
                
                return;
            }
        }

        /// <summary>
        /// Five-round finale: an extra prefab fades out after 6.5 s, and the carrier plays its
        /// animation with light shakes at 1.9, 2.4 and 2.9 s, a custom shake at 3.4 s, and a heavy
        /// shake with the fish explosion at 5.5 s. Music and panel close at 7.75 s, boss_end and
        /// the big win come at 10.25 s, and the rating at 12.75 s. carrierAni must already be set
        /// by _CarrierEffect.
        /// </summary>
        private void _ModelEffectExtended()
        {
            GameObject extra = Asset.LoadPrefab(this.transform, "effect", "effect_prefab_jxs_4");
            extra.RunAction(Sequence(
                DelayTime(6.5f),
                BlendTo(1.0f, 0),
                RemoveSelf()
                ));

            carrierAni.Play("effect_prefab_jxs_ani_clip_4_01");
            this.gameObject.RunAction(Sequence(
                DelayTime(1.9f),
                CallFunc(()=> { GameEffect.inst.ScreenShake_1(); }),
                DelayTime(0.2f / 0.4f),
                CallFunc(()=> { GameEffect.inst.ScreenShake_1(); }),
                DelayTime(0.2f / 0.4f),
                CallFunc(()=> { GameEffect.inst.ScreenShake_1(); }),
                DelayTime(0.2f / 0.4f),
                CallFunc(() => { GameEffect.inst.ScreenShakeCustomize(2.5f, 0.05f); }),
                DelayTime(2.1f),
                CallFunc(()=> { GameEffect.inst.ScreenShake_2();  _CaleExplodeFish();  }),
                DelayTime(extendRoundTime - 4.0f),
                CallFunc(()=> {
                    BGMusicEnd();
                    _PanelRecovery();
                }),
                DelayTime(2.5f),
                CallFunc(()=> {
                    EventCenter.Trigger("boss_end", new object[] { fishId, fishResId });
                    if (seatId == Game.seatId)
                    {
                        GameEffect.inst.BigWin(gain, evtId, boxId);
                    }
                }),
                DelayTime(2.5f),
                CallFunc(()=> {
                    GetRating();
                }),
                RemoveSelf()
                ));
            Audio.PlayEffect("boss_1504_bonus_5");
        }

        /// <summary>
        /// Rotation per round, using angle = 2 * atan(uiHeight / uiWidth) in degrees (about 58.7
        /// for a 16:9 area): none for round 1, a tilt of -angle for round 2, that tilt mirrored by
        /// a 180 turn about y for round 3, and the mirror alone for round 4; any other round gets
        /// none.
        /// </summary>
        private Vector3 _CalcRotation()
        {
            Vector3 ration = new Vector3();
            float angle = Mathf.Atan(Position.uiHeight / Position.uiWidth) * 180 / 3.1415926f * 2;

            switch (roundCounter)
            {
                case 1:
                    ration = new Vector3(0, 0, 0);
                    break;
                case 2:
                    ration = new Vector3(0, 0, -angle);
                    break;
                case 3:
                    ration = new Vector3(0, 180, -angle);
                    break;
                case 4:
                    ration = new Vector3(0, 180, 0);
                    break;
                default:
                    ration = Vector3.zero;
                    break;

            }

            return ration;

        }

    }



}
