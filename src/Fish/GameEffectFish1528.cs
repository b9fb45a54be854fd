/*
 * Plays the staged death sequence of a boss whose model descends and then runs a series of skill
 * rounds. _DieEventRound schedules the opening: a lotus effect grows and slides into place, the
 * model drops in, and after 6 s the first round, black mask and music change start. In each round,
 * _ModelEffect plays a skill animation with a camera zoom and a wave ring, and OnModelEffectFinish
 * uses roundCounter, round and maxRound to pick what follows: a shapeshift, the extended skill,
 * the end effect or another round. Animation events arriving through OnEventBOSSEvent and
 * OnEventBulletTime swap the model, spawn effects and clean up on the last round.
 */
using DG.Tweening;
using UnityEngine;

namespace Fish
{
    public class GameEffectFish1528 : GameEffectBossBaseBridaNo
    {
        private GameEffectPositionNode gameEffectPositionNode;

        /// <summary>
        /// Upper bound, in seconds of accumulated 0.15 s steps, for one burst of fake coins from
        /// PlayFakeCoinOnModelPosition; the timer below counts toward it and is reset to zero when
        /// the bound is passed.
        /// </summary>
        private float fakeCoinOnModelPositionTime = 3f;
        private float fakeCoinOnModelPositionTimer = 0f;
        private GameObject modelPrefab;
        private GameObject lianhuaEffect;
        private Animator modelAnimator;
        private GameObject waveEffect;

        protected override void _DieEventRound()
        {
            // Opening timeline, measured from this call: the lotus scales up at 2 s and moves at
            // 3.3 s, the model starts dropping at 3.5 s and lands at 5.5 s, and this sequence
            // starts the first skill round at 6 s, once the model and modelAnimator exist.
            gameObject.RunAction(GAction.Sequence(
            GAction.DelayTime(6f),
            GAction.CallFunc(() => 
            {
                _ModelEffect();
                _CarrierBallPanel();
                _CounterEffect(transform);
                PlayBlackMask();
                EventCenter.Trigger("special_game_music_end", bgMusic, "");
                EventCenter.Trigger("special_game_music_begin", fightMusic);
            })));

            // Starts at zero scale at the fish's UI position, so it stays invisible until the 2 s
            // delay ends; the same position is reused for the drop ray below.
            lianhuaEffect = Asset.LoadPrefab(transform, "effect", "nezha_lianhua", true);
            lianhuaEffect.transform.localScale = Vector3.zero;
            Vector2 position = GameView.inst.GetFishPosUI(fishId);
            lianhuaEffect.transform.localPosition = position;
            lianhuaEffect.RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.ScaleTo(1f, 1f, 1f, 1f),
                GAction.DelayTime(0.3f),
                GAction.CallFunc(() =>
                {
                    Audio.PlayEffect("boss_1528_carrier");
                }),
                GAction.MoveTo(1f, new Vector3(0f, -120f, 0f)).Ease(EaseType.CubicOut),
                GAction.CallFunc(() =>
                {
                    PlayScreenEffect();
                })
            ));

            // The model is created 600 units above its resting point and tweened down over 2 s;
            // modelAnimator is only set here, so any skill round that runs before 3.5 s skips its
            // animation because of the null checks.
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(3.5f),
                GAction.CallFunc(() =>
                {
                    Audio.PlayEffect("boss_1528_move");
                    modelPrefab = Asset.LoadPrefab(transform, "effect", "fish_nezha_model", true);
                    modelPrefab.transform.localPosition = new Vector3(0f, 600f, 0f);
                    modelPrefab.transform.DOLocalMoveY(0f, 2f).SetEase(Ease.OutSine);
                    modelAnimator = modelPrefab.GetComponentInChildren<Animator>();
                })
            ));

            // If the ray prefab fails to load, the method ends without placing it; no other step
            // depends on it.
            GameObject dropRay = Asset.LoadPrefab(transform, "effect", "drop_ray", true);
            if (dropRay == null)
                return;
            dropRay.transform.localPosition = position;
        }

        /// <summary>
        /// After the base round logic, plays the first skill animation on the current model, then
        /// zooms the 3D root and fires the shock-wave ring.
        /// </summary>
        protected override void _ModelEffect()
        {
            base._ModelEffect();
            if (modelAnimator != null)
            {
                modelAnimator.CrossFade("Jineng1", 0.3f);
            }
            CameraScaleEffect();
            WaveEffect();
        }

        /// <summary>
        /// Works out the delay before the next step and schedules it with Invoke. Worked example
        /// with roundTime 5, awakeRound 3, round 5, maxRound 5 and roundCounter 2: the extended
        /// time is not chosen, since 2 is not yet at maxRound; 2 is not greater than awakeRound - 1
        /// = 2, so there is no awake raise; the delay stays 5, and the shapeshift runs after 5 s.
        /// With roundCounter 2 the awake condition also holds, so PlayAwakeEffect fires at the same
        /// moment.
        /// </summary>
        protected override void OnModelEffectFinish()
        {
            // The extended round time is used only once the counter has reached maxRound and this
            // fight actually runs to maxRound.
            float intervalRoundTime = roundCounter >= maxRound && round == maxRound ? extendRoundTime : roundTime;
            // From round awakeRound onward, the boss is awake and every interval grows by
            // awakeRaiseTime.
            intervalRoundTime = awakeRound - 1 < roundCounter ? intervalRoundTime + awakeRaiseTime : intervalRoundTime;
            // The round that follows the shapeshift gets 4 s more, leaving room for the
            // transformation sequence.
            if (roundCounter == 3)
            {
                intervalRoundTime += 4f;
            }

            // The branches are tested in order, so round 2 always shapeshifts, even when it would
            // also match a later case.
            if (roundCounter == 2)
            {
                Invoke("ShapeshiftingModelEffect", intervalRoundTime);
            }
            else if (roundCounter == maxRound - 1 && round == maxRound)
            {
                Invoke("_ExtendModelEffect", intervalRoundTime);
            }
            else if (roundCounter >= round)
            {
                // This is the last round; the end effect waits 2 s longer than a normal interval.
                Invoke("PlayEndEffect", intervalRoundTime + 2f);
            }
            else
            {
                Invoke("_ModelEffect", intervalRoundTime);
            }

            // The awake state is entered one round before awakeRound, and only if the fight lasts
            // that long.
            if (roundCounter == awakeRound - 1 && awakeRound <= round)
            {
                isAwake = true;
                Invoke("PlayAwakeEffect", intervalRoundTime);
            }
        }

        /// <summary>
        /// Stands in for a normal round at round 2: it counts the round itself and then calls
        /// OnModelEffectFinish, which schedules the round after it. The model swap happens later,
        /// when the animation sends the shapeshift boss event.
        /// </summary>
        private void ShapeshiftingModelEffect()
        {
            roundCounter++;
            modelAnimator.CrossFade("Bianshen", 0.3f);
            OnModelEffectFinish();
            Audio.PlayEffect("boss_1528_change");

            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1f),
                GAction.CallFunc(() =>
                {
                    Asset.LoadPrefab(transform, "effect", "nz_bianshen", true);
                })
            ));
        }

        /// <summary>
        /// Handles the shapeshift event. It destroys the first model, loads the second one, and
        /// holds it on its transformation pose with no blend. After 1 s it plays the skill with its
        /// wave, zoom, effect prefab and sound. It then explodes after explodeTime and applies the
        /// fish kills after explodeFishDieDelayTime more.
        /// </summary>
        private void OnBossEvtShapeshiftingModel()
        {
            if (modelPrefab)
            {
                Destroy(modelPrefab);
            }
            // modelAnimator is reassigned to the new model, so later rounds and the extended skill
            // animate the second model.
            modelPrefab = Asset.LoadPrefab(transform, "effect", "fish_nezha_model2", true);
            if (modelPrefab == null)
                return;
            modelAnimator = modelPrefab.GetComponentInChildren<Animator>();
            if (modelAnimator)
            {
                modelAnimator.CrossFade("Bianshen", 0f);
            }
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1f),
                GAction.CallFunc(() =>
                {
                    modelAnimator.CrossFade("Jineng1", 0.3f);
                    WaveEffect();
                    CameraScaleEffect();
                    Asset.LoadPrefab(transform, "effect", effectPrefab, true);
                    Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
                }),
                GAction.DelayTime(explodeTime),
                GAction.CallFunc(() =>
                {
                    _ExplodeEffect();
                }),
                GAction.DelayTime(explodeFishDieDelayTime),
                GAction.CallFunc(() =>
                {
                    _CaleExplodeFish();
                })
            ));
        }

        /// <summary>
        /// Builds a ring of 12 shock-wave copies under a new holder object and shows the ring for 5
        /// s. The rotation step is 360 / 12 = 30 degrees, so copy i points at -30*i degrees. Copy i
        /// gets delayTime 2 + 0.09*i, which gives 2.00 s for the first copy and 2.99 s for the
        /// last, so the wave runs around the ring.
        /// </summary>
        private void WaveEffect()
        {
            if (this.waveEffect == null)
            {
                GameObject waveEffect = new GameObject();
                waveEffect.transform.SetParent(transform, false);
                int num = 12;
                for (int i = 0; i < num; i++)
                {
                    EffectDelay effectDelay = Asset.LoadPrefab<EffectDelay>(waveEffect.transform, "effect", "nezha_jineng01_chongjibo", true);
                    effectDelay.delayTime = 2f + i * 0.09f;
                    effectDelay.transform.localEulerAngles = new Vector3(0f, 0f, -360f / num * i);
                }

                // Switching the holder off and on again re-enables every copy after its delay has
                // been set.
                waveEffect.SetActive(false);
                waveEffect.SetActive(true);
                gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(5f),
                    GAction.CallFunc(() =>
                    {
                        waveEffect.SetActive(false);
                    })
                ));
            }
            else
            {
                this.waveEffect.SetActive(true);
                gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(5f),
                    GAction.CallFunc(() =>
                    {
                        this.waveEffect.SetActive(false);
                    })
                ));
            }
            // The else branch reuses the stored ring object instead of building a new one, and
            // hides it again after the same 5 s.
            Debug.Log("WaveEffect:" + roundCounter);
        }

        /// <summary>
        /// Plays the second skill animation and a longer, stronger zoom before the base
        /// extended-round logic, and returns whatever object that logic produces.
        /// </summary>
        protected override GameObject _ExtendModelEffect()
        {
            if (modelAnimator != null)
            {
                modelAnimator.CrossFade("Jineng2", 0.3f);
            }
            CameraScaleEffect2();
            return base._ExtendModelEffect();
        }

        /// <summary>
        /// After the base end effect, fades both the model and the lotus to transparent over 0.5 s
        /// and removes them; either one may already be gone.
        /// </summary>
        protected override void PlayEndEffect()
        {
            base.PlayEndEffect();
            if (modelPrefab != null)
            {
                modelPrefab.RunAction(GAction.Sequence(GAction.BlendTo(0.5f, 0f), GAction.RemoveSelf()));
            }

            if (lianhuaEffect != null)
            {
                lianhuaEffect.RunAction(GAction.Sequence(GAction.BlendTo(0.5f, 0f), GAction.RemoveSelf()));
            }
        }

        /// <summary>
        /// Emits one fake coin at the position node, then reschedules itself every 0.15 s. Once the
        /// timer passes 3 s (about 20 coins), it resets the timer and stops, so a later call starts
        /// a fresh burst. Without a position node it does nothing.
        /// </summary>
        private void PlayFakeCoinOnModelPosition()
        {
            Debug.Log("PlayFakeCoinOnModelPosition");
            if (gameEffectPositionNode == null)
            {
                return;
            }
            if (fakeCoinOnModelPositionTimer > fakeCoinOnModelPositionTime)
            {
                fakeCoinOnModelPositionTimer = 0f;
                return;
            }
            fakeCoinOnModelPositionTimer += 0.15f;
            Vector2 nodePos = gameEffectPositionNode.transform.position;
            // The node's world position is multiplied by 100 before it is passed as the coin
            // position.
            GameEffectFakeCoin.Inst().PlayRandomPosRingSingle(seatId, nodePos * 100f, 0f, false, true);
            Invoke("PlayFakeCoinOnModelPosition", 0.15f);
        }

        /// <summary>
        /// Sequences the scene root's scale: a small pull-out over 0.8 s, a zoom in over 1.1 s, a
        /// 0.1 s snap back to normal, and then a 2 s screen shake.
        /// </summary>
        protected void CameraScaleEffect()
        {
            GameObject.Find("Root3D").RunAction(GAction.Sequence(
                GAction.ScaleTo(0.8f, 0.9f, 0.9f, 1f).Ease(EaseType.CubicOut),
                GAction.ScaleTo(1.1f, 2f, 2f, 1f).Ease(EaseType.CubicOut),
                GAction.ScaleTo(0.1f, 1f, 1f, 1f),
                GAction.CallFunc(() => 
                {
                    GameEffect.inst.ScreenShakeCustomize(2f, 0.15f);
                })
            ));
        }

        /// <summary>
        /// Used for the extended skill. It makes one 2.3 s zoom with unequal x and y scale, snaps
        /// back, and ends with a longer 3 s shake.
        /// </summary>
        protected void CameraScaleEffect2()
        {
            GameObject.Find("Root3D").RunAction(GAction.Sequence(
                GAction.ScaleTo(2.3f, 2f, 1.6f, 1f).Ease(EaseType.CubicOut),
                GAction.ScaleTo(0.1f, 1f, 1f, 1f),
                GAction.CallFunc(() =>
                {
                    GameEffect.inst.ScreenShakeCustomize(3f, 0.15f);
                })
            ));
        }

        /// <summary>
        /// arr carries the event key first and the sending Animator second; events without an
        /// animator are ignored.
        /// </summary>
        protected override void OnEventBulletTime(params object[] arr)
        {
            string key = (string)arr[0];
            Animator animator = (Animator)arr[1];
            if (animator == null)
            {
                return;
            }
            // When the bullet-time slowdown ends, the animator returns to normal speed and the
            // skill effect is spawned, then destroyed after 4 s.
            if (key == "skill_01_bullet_end")
            {
                Debug.Log("skill_01_bullet_end");
                animator.speed = 1f;
                GameObject effectObj = Asset.LoadPrefab(transform, "effect", "nezha_jineng01", true);
                if (effectObj != null)
                {
                    Destroy(effectObj, 4f);
                }
            }
        }

        protected override void OnEventBOSSEvent(params object[] arr)
        {
            string key = (string)arr[0];
            if (key == "boss_nezha_jineng01_finish")
            {
                // The skill-finish event only cleans up on the final round: it destroys the model
                // object sent with the event, and the lotus. Earlier rounds keep both.
                if (roundCounter == round)
                {
                    GameObject modelObj = (GameObject)arr[1];
                    if (modelObj != null)
                    {
                        Destroy(modelObj);
                    }
                    if (lianhuaEffect != null)
                    {
                        Destroy(lianhuaEffect);
                    }
                }
            }
            else if (key == "boss_1508_bianshen01")
            {
                OnBossEvtShapeshiftingModel();
            }
        }
    }
}
