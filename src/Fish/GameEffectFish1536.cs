/*
 * Drives the catch sequence of a chained boss. _DieEventRound caches the view and schedules the
 * carrier panel and the music. BossShake binds the boss with shackles and ends by calling
 * _ModelEffect. Each _ModelEffect call advances roundCounter and picks one step: a jump, the
 * awakening (fury) transformation, an escape, or the final drag to the player. Animator event
 * names arrive through OnEventBOSSEvent, and the jump, struggle and skill handlers call
 * _ModelEffect again to start the next round. roundCounter, round and awakeRound split the rounds
 * into a pre-awakening phase and a fury phase, Update stretches the shackles every frame, and
 * explosions send the hit fish through NetSender.BossExplode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Coroutine = FishCoroutine.Coroutine;



namespace Fish
{
    public class GameEffectFish1536 : GameEffectBossBase
    {
        private float fakeCoinTime = 5;
        /// <summary>
        /// Duration passed to the screen shake in CameraEffect02.
        /// </summary>
        private float explodeEffectTime = 5;

        private Animator _modelAnimator;
        private GameObject _modelPrefab;
        private float _fakeCoinTimer = 0;

        /// <summary>
        /// Screen-percent landing points for boss jumps when the relative seat is 1 or 3; indexed
        /// by CalcDstPosCounter and negated when seatId is above 2.
        /// </summary>
        private Vector2[] _dstPositionsPercent1 = new Vector2[]
         {
             new Vector2(-0.2f, 0.4f),
             new Vector2(0.3f, 0.3f),
             new Vector2(0.3f, -0.2f),
             new Vector2(-0.3f, 0.4f),
             new Vector2(0.1f, 0.4f),
         };

        /// <summary>
        /// Landing-point table for the other relative seats, indexed the same way.
        /// </summary>
        private Vector2[] _dstPositionsPercent2 = new Vector2[]
         {
             new Vector2(-0.2f, 0f),
             new Vector2(0.3f, 0.4f),
             new Vector2(-0.3f, -0.2f),
             new Vector2(-0.3f, 0.2f),
             new Vector2(0.2f, 0.5f),
         };
        /// <summary>
        /// UI position of the catching seat's battery; it is the target of the struggle drag and of
        /// the fury ending, and the anchor point of the shackles.
        /// </summary>
        private Vector2 _playerPos;
        private GameObject _modelGo;
        /// <summary>
        /// Step for each struggle, taken as a quarter of the model-to-player vector at the first
        /// struggle of a round, so later struggles in that round repeat the same offset.
        /// </summary>
        private Vector2 struggleDir = Vector2.zero;
        /// <summary>
        /// Node on the boss that the shackles aim at; its world position times 100 is compared with
        /// UI positions.
        /// </summary>
        private Transform _lockNode;
        private int _relativeSeatId;

        private FishView1536 _fishView1536;

        private GameObject _shacklesGo;
        /// <summary>
        /// Struggles finished in the current round; set back to 0 whenever a struggle end advances
        /// the round through _ModelEffect.
        /// </summary>
        private int _StruggleCounter = 0;

        /// <summary>
        /// Limits the voice line in PlayJumpEffectFury to one play per boss instance.
        /// </summary>
        private bool _alreadyPlayLzlAudio = false;

        /// <summary>
        /// Set once the shackle grow-in completes and never cleared, so shackles spawned later,
        /// such as the fury variant, are stretched to full length at once.
        /// </summary>
        private bool _isShacklesAppare = false;
        private float _shacklesAppareAlpha = 0;
        private float _shacklesAppareTimer = 0;
        /// <summary>
        /// Seconds the shackles take to grow from zero to full length.
        /// </summary>
        private float _shacklesAppareTime = 0.5f;

        protected override void Init()
        {
            base.Init();
            bigWinDelayTime = 3.5f;
        }

        /// <summary>
        /// Returns round + roundCounter - 1, reduced by repeated subtraction into 0..3 when the sum
        /// is not negative; e.g. round 3 and roundCounter 2 give 4, then 0, while a negative sum
        /// skips the loop. PlayJumpEffectFly and _CaleExplodeFish both call it, so while
        /// roundCounter is unchanged the landing point and the explosion center come from the same
        /// entry.
        /// </summary>
        int CalcDstPosCounter()
        {
            int counter = (int)round;
            counter += roundCounter - 1;
            for (; counter >= 4; counter -= 4)
            {
            }
            return counter;
        }
        /// <summary>
        /// Starts the catch presentation: caches the seat, the battery position and the view, shows
        /// the carrier panel after 1.8 s, and swaps the background music for the fight music 1 s
        /// after that.
        /// </summary>
        protected override void _DieEventRound()
        {
            _relativeSeatId = Position.GetRelativeSeat(seatId);
            _playerPos = Position.GetBatteryPositionUI(_relativeSeatId);

            InitFishView();
            gameObject.RunAction(GAction.Sequence(
                 GAction.DelayTime(1.8f),
                 GAction.CallFunc(() =>
                 {
                     _CarrierBallPanel();
                 }),
                 GAction.DelayTime(1.0f),
                 GAction.CallFunc(() =>
                 {
                     EventCenter.Trigger("special_game_music_end", bgMusic, "");
                     EventCenter.Trigger("special_game_music_begin", fightMusic);
                 })

             ));

            // When the increment leaves awakeRound at 1, the awakening is moved to round + 2; e.g.
            // round 3 gives 5, so _ModelEffect jumps for roundCounter 1 to 3 and takes the escape
            // branch at 4.
            awakeRound++;
            if (awakeRound == 1)
            {
                awakeRound = (int)round + 2;
            }
        }

        /// <summary>
        /// Must run before any handler that uses _fishView1536, _modelGo or _lockNode. The cast
        /// fails unless fishView is a FishView1536, and the reparenting puts the _modelGo local
        /// positions used by the moves into this effect's space. The lock node is the first
        /// GameEffectPositionNode found under the view.
        /// </summary>
        private void InitFishView()
        {
            _fishView1536 = (FishView1536)fishView;
            _fishView1536.transform.SetParent(transform);
            _modelGo = _fishView1536.gameObject;
            _modelAnimator = _fishView1536.animatorBone;
            _lockNode = _fishView1536.GetComponentInChildren<GameEffectPositionNode>().transform;
        }
        /// <summary>
        /// Shows the view's own shackles and moves the view and every one of its children to the
        /// Effect_Bloom layer.
        /// </summary>
        private void InitEffect()
        {
            _fishView1536.shackles.SetActive(true);
            var transformArr = _fishView1536.GetComponentsInChildren<Transform>();
            foreach (var item in transformArr)
            {
                item.gameObject.layer = LayerMask.NameToLayer("Effect_Bloom");
            }
        }
        /// <summary>
        /// Advances one round and chooses the step. Before awakeRound it jumps while roundCounter
        /// &lt;= round and escapes after that; exactly at awakeRound it transforms; after
        /// awakeRound it plays jump2 while rounds remain and drags the boss to the player once they
        /// run out.
        /// </summary>
        protected override void _ModelEffect()
        {
            roundCounter++;
            if (roundCounter < awakeRound)
            {
                if (roundCounter <= round)
                {
                    _modelAnimator.Play("jump");
                    // Faces the model according to its current side of the screen before the jump.
                    SetModelFlyDir();
                }
                else
                {
                    PlayJumpEffectEnd();
                }
            }
            else if (roundCounter == awakeRound)
            {
                PlayFuryEffect();
            }
            else
            {
                if (roundCounter <= round)
                {
                    _modelAnimator.Play("jump2");
                }
                else
                {
                    PlayFuryEnd();
                }
            }
        }

        /// <summary>
        /// Routes animator event names; arr[0] must be a string and unknown names are ignored. The
        /// test roundCounter &lt; awakeRound selects between the pre-awakening and the fury
        /// handlers.
        /// </summary>
        protected override void OnEventBOSSEvent(params object[] arr)
        {
            string eventName = (string)arr[0];
            if (eventName == "1536_jump")
            {
                if (roundCounter < awakeRound)
                {
                    PlayJumpEffectFly();
                }
                else
                {
                    PlayJumpEffectFury();
                }
            }
            else if (eventName == "1536_struggle_1_end")
            {
                PlayStruggleEnd();
            }
            else if (eventName == "1536_skill_1")
            {
                if (roundCounter < awakeRound)
                {
                    PlaySkill_1();
                }
                else
                {
                    PlaySkill_2();
                }

            }
            else if (eventName == "1536_skill_2")
            {
                // Once the rounds are used up, this event breaks the chains instead of exploding.
                if (roundCounter > round)
                {
                    PlaySkill_2_End();
                }
                else
                {
                    PlaySkill_2();
                }

            }

        }
        /// <summary>
        /// Pre-awakening explosion: the effect sits 170 units below the model and is removed after
        /// 3 s, with a screen shake and fake coins for the local seat at the effect position scaled
        /// by 1/100.
        /// </summary>
        private void PlaySkill_1()
        {
            var path = "tiesuomolong_baozha1";
            var effectGo = Asset.LoadPrefab(transform, "effect", path);
            effectGo.transform.localPosition = _modelGo.transform.localPosition - new Vector3(0, 170, 0);
            Destroy(effectGo, 3);

            GameEffect.inst.ScreenShakeCustomize(1.5f, 0.1f);
            GameEffectFakeCoin.Inst().PlayFishPos(Game.seatId, effectGo.transform.localPosition / 100f, 6, 3);
        }
        /// <summary>
        /// Explosion that also counts and reports hits: the prefab switches to the fury variant
        /// from awakeRound on, _ExplodeEffect raises the counter during fury, and _CaleExplodeFish
        /// sends the fish caught.
        /// </summary>
        private void PlaySkill_2()
        {
            var path = roundCounter >= awakeRound ? "tiesuomolong_baozha2" : "tiesuomolong_baozha1";
            var effectGo = Asset.LoadPrefab(transform, "effect", path);
            effectGo.transform.localPosition = _modelGo.transform.localPosition - new Vector3(0, 170, 0);
            Destroy(effectGo, 3);

            GameEffect.inst.ScreenShakeCustomize(1.5f, 0.15f);
            _ExplodeEffect();
            _CaleExplodeFish();
        }
        /// <summary>
        /// Breaks the chains when the rounds run out. It plays a shatter effect at the model and
        /// spawns a breaking-chain effect at the player aimed at the lock node. It then removes
        /// both the spawned shackles and the view's own shackles.
        /// </summary>
        private void PlaySkill_2_End()
        {
            var path = "tiesuomolong_suolianzhengtuo_posui";
            var effectGo = Asset.LoadPrefab(transform, "effect", path);
            effectGo.transform.localPosition = _modelGo.transform.localPosition;

            var shacklesGo = Asset.LoadPrefab(transform, "effect", "bullet_tiesuomolong_xiaoshi");
            shacklesGo.transform.localPosition = _playerPos;
            var dir = (Vector2)_lockNode.position * 100 - _playerPos;
            shacklesGo.transform.up = dir;
            if (_shacklesGo)
            {
                Destroy(_shacklesGo);
            }

            _fishView1536.shackles.SetActive(false);
        }
        /// <summary>
        /// Decides after each struggle whether to struggle again or advance, with the counter at
        /// least 1 after the increment. With the awakening next (roundCounter == awakeRound - 1) it
        /// struggles until the third end, so with the struggle started by PlayJumpEffectFly that
        /// makes three struggles covering three quarters of the gap. Otherwise the first end
        /// advances with 40% chance and the second always advances, giving one or two struggles.
        /// </summary>
        private void PlayStruggleEnd()
        {
            _StruggleCounter++;
            if (_StruggleCounter < 1)
            {
                StruggleEffect();
            }
            else if (_StruggleCounter == 1)
            {
                if (roundCounter == awakeRound - 1)
                {
                    StruggleEffect();
                }
                else
                {
                    if (UnityEngine.Random.Range(0f, 1f) < 0.4f)
                    {
                        _ModelEffect();
                        // The reset follows _ModelEffect; the next round's first struggle comes
                        // only after the jump's delays, so it reads 0 and takes a fresh step.
                        _StruggleCounter = 0;
                    }
                    else
                    {
                        StruggleEffect();
                    }
                }
            }
            else if (_StruggleCounter == 2)
            {
                if (roundCounter == awakeRound - 1)
                {
                    StruggleEffect();
                }
                else
                {
                    _ModelEffect();
                    _StruggleCounter = 0;
                }
            }
            else
            {
                _ModelEffect();
                _StruggleCounter = 0;
            }


        }
        /// <summary>
        /// Short smoke puff at the model, removed after 3 s.
        /// </summary>
        void PlaySmokeEffect()
        {
            var smokeGo = Asset.LoadPrefab(transform, "effect", "tiesuomolong_tuo_smoke");
            smokeGo.transform.localPosition = _modelGo.transform.localPosition;
            Destroy(smokeGo, 3);
        }
        /// <summary>
        /// Pre-awakening jump to this round's landing point. Relative seats 1 and 3 use the first
        /// table, and seatId above 2 negates the point, mirroring it through the origin.
        /// </summary>
        void PlayJumpEffectFly()
        {
            var dstPosPercent = _relativeSeatId == 1 || _relativeSeatId == 3 ? _dstPositionsPercent1[CalcDstPosCounter()] : _dstPositionsPercent2[CalcDstPosCounter()];
            var moveFrom = new Vector2(0, 800f);
            var dstPos = Position.Percent2ValueUI(dstPosPercent.x, dstPosPercent.y);
            if (seatId > 2)
            {
                dstPos = -dstPos;
            }
            // Steps: ease up to (0, 800) in 0.4 s, drift 100 higher, switch to skill and face the
            // target, snap to it in 0.1 s, play skill_2 after 0.5 s, and start struggling 1.5 s
            // later.
            _modelGo.RunAction(GAction.Sequence(
                GAction.MoveTo(0.4f, moveFrom).Ease(EaseType.QuartOut),
                GAction.MoveBy(0.4f, new Vector2(0, 100)),
                GAction.CallFunc(() =>
                {
                    _modelAnimator.Play("skill");
                    SetModelSkillDir(dstPos);
                }),
                GAction.MoveTo(0.1f, dstPos),
                GAction.DelayTime(0.5f),
                GAction.CallFunc(() =>
                {
                    _modelAnimator.Play("skill_2");
                }),
                GAction.DelayTime(1.5f),
                GAction.CallFunc(() =>
                {
                    StruggleEffect();
                })
            ));

            Audio.PlayEffect("boss_1536_bonus");
        }
        /// <summary>
        /// Fury jump: flips the facing, rises to (0, 800) and 100 units more, plays skill_3 with a
        /// further 50% chance to flip, lands at zero and advances the round after 0.8 s.
        /// </summary>
        void PlayJumpEffectFury()
        {
            float randomNum = UnityEngine.Random.Range(-1, 1);
            var moveToX = UnityEngine.Screen.width * (randomNum + 1) / 2;
            var moveFrom = new Vector2(0, 800);
            var moveToPos = Vector2.zero;
            SetModelDirChange();
            _modelGo.RunAction(GAction.Sequence(
                GAction.MoveTo(0.2f, moveFrom),
                GAction.MoveBy(0.6f, new Vector2(0, 100)),
                GAction.CallFunc(() =>
                {
                    _modelAnimator.Play("skill_3");
                    if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                    {
                        SetModelDirChange();
                    }
                }),
                GAction.MoveTo(0.1f, moveToPos),
                GAction.DelayTime(0.8f),
                GAction.CallFunc(() =>
                {
                    _ModelEffect();
                })
            ));

            Audio.PlayEffect("boss_1536_bonus_fury");
            // The voice line plays only when enabled and at most once per instance.
            if (Game.isLzlAudioOpen && !_alreadyPlayLzlAudio)
            {
                Audio.PlayEffect("linzhiling_bosslast");
                _alreadyPlayLzlAudio = true;
            }
        }

        /// <summary>
        /// Plays one struggle: a crossfade to struggle_1 and a move by struggleDir over 0.8 s, with
        /// smoke and drag audio. The step is taken from the model-to-player vector only while
        /// _StruggleCounter is 0; e.g. a gap of (400, -800) gives a step of (100, -200) for every
        /// struggle of that round.
        /// </summary>
        private void StruggleEffect()
        {
            _modelAnimator.CrossFade("struggle_1", 0.2f);
            var dir = _playerPos - (Vector2)_modelGo.transform.localPosition;
            if (_StruggleCounter == 0)
            {
                struggleDir = dir / 4;
            }
            var moveBy = struggleDir;
            _modelGo.RunAction(GAction.Sequence(
                GAction.MoveBy(0.8f, moveBy).Ease(EaseType.QuadOut)
            ));
            PlaySmokeEffect();
            Audio.PlayEffect("boss_1536_drag");
        }
        /// <summary>
        /// Awakening: the animator freezes 0.1 s into fly, and the view's scale pulses between 110
        /// and 100 forty times at 2/30 s each, about 2.67 s. In parallel on this object: at 0.3 s
        /// the transformation animation and sound; at 1.32 s the fury materials and violent
        /// shackles at the player, replacing the old shackles; at 2.32 s the animator resumes with
        /// jump and the counter is created.
        /// </summary>
        private void PlayFuryEffect()
        {
            _modelAnimator.CrossFade("fly", 0.1f);
            _modelGo.RunAction(GAction.Sequence(
                GAction.DelayTime(0.1f),
                GAction.CallFunc(() =>
                {
                    _modelAnimator.speed = 0;
                }),
                GAction.Repeat(GAction.Sequence(
                                   GAction.ScaleTo(1 / 30f, 110, 110, 110),
                                  GAction.ScaleTo(1 / 30f, 100, 100, 100)), 40)
            ));
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(0.3f),
                GAction.CallFunc(() =>
                {
                    _fishView1536.effectAnimator.Play("play");
                    Audio.PlayEffect("boss_1536_change");
                }),
                GAction.DelayTime(1.02f),
                GAction.CallFunc(() =>
                {
                    // renderers[0] must exist; its material list becomes exactly the two fury
                    // materials.
                    _fishView1536.renderers[0].materials = new Material[2] { _fishView1536.furyMat1, _fishView1536.furyMat2 };

                    if (_shacklesGo)
                    {
                        Destroy(_shacklesGo);
                    }
                    _shacklesGo = Asset.LoadPrefab(transform, "effect", "bullet_tiesuomolong_violent");
                    _shacklesGo.transform.localPosition = _playerPos;
                }),
                GAction.DelayTime(1.0f),
                GAction.CallFunc(() =>
                {
                    _modelAnimator.speed = 1;
                    _modelAnimator.Play("jump");
                    // From here on counterGo exists, which _ExplodeEffect needs to count fury
                    // explosions.
                    _CounterEffect(transform);
                })
            ));

            var exploeEffect = Asset.LoadPrefab(transform, "effect", "tiesuomolong_elongkuangbao");
            Destroy(exploeEffect, 5);
        }
        /// <summary>
        /// Escape ending: plays skill_2, then after 1.7 s switches to fly with an escape effect,
        /// moves to (0, 800) over 3 s, waits 3 s, fades out over 1 s and calls PlayEndEffect.
        /// </summary>
        private void PlayJumpEffectEnd()
        {
            var moveTo = new Vector2(0, 800);

            Audio.PlayEffect("boss_1536_escape");
            _modelAnimator.Play("skill_2");
            _modelGo.RunAction(GAction.Sequence(
                GAction.DelayTime(1.7f),
                GAction.CallFunc(() =>
                {
                    _modelAnimator.CrossFade("fly", 0.2f);
                    var effectGo = Asset.LoadPrefab(transform, "effect", "tiesuomolong_elongtaotuo");
                }),
                 GAction.MoveTo(3.0f, moveTo),
                GAction.DelayTime(3.0f),
                GAction.BlendTo(1.0f, 0),
                GAction.CallFunc(() =>
                {
                    PlayEndEffect();
                })
            ));
        }
        /// <summary>
        /// Fury ending: freezes the model after 0.2 s, waits 2 s, and slides over 2 s to 100 units
        /// above the player's battery. It then removes the shackles and calls PlayEndEffect, and
        /// shrinks to zero over 1 s before RemoveSelf.
        /// </summary>
        private void PlayFuryEnd()
        {

            var moveTo = _playerPos + new Vector2(0, 100);
            _modelGo.RunAction(GAction.Sequence(
                  GAction.DelayTime(0.2f),
                GAction.CallFunc(() =>
                {
                    _modelAnimator.speed = 0;
                }),
                 GAction.DelayTime(2.0f),
                GAction.MoveTo(2.0f, moveTo).Ease(EaseType.QuartOut),
                 GAction.CallFunc(() =>
                {
                    if (_shacklesGo)
                        Destroy(_shacklesGo);
                    PlayEndEffect();
                }),
                GAction.DelayTime(1.0f),
                GAction.ScaleTo(1.0f, 0, 0, 0),
                GAction.RemoveSelf()
            ));
        }

        /// <summary>
        /// Sets facing from the model's side: adapter x scale 1 when the model is right of center
        /// (x &gt; 0) and -1 otherwise, with both rotations reset.
        /// </summary>
        void SetModelFlyDir()
        {
            if (_modelGo.transform.localPosition.x > 0)
            {
                _fishView1536.adapter.transform.localRotation = Quaternion.Euler(Vector3.zero);
                _fishView1536.adapter.transform.localScale = Vector3.one;
                _fishView1536.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else
            {
                _fishView1536.adapter.transform.localRotation = Quaternion.Euler(Vector3.zero);
                _fishView1536.adapter.transform.localScale = new Vector3(-1, 1, 1);
                _fishView1536.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }

        }
        /// <summary>
        /// Faces the landing point with the opposite sign to SetModelFlyDir: adapter x scale -1
        /// when dstPos.x &gt; 0 and 1 otherwise.
        /// </summary>
        void SetModelSkillDir(Vector2 dstPos)
        {
            if (dstPos.x > 0)
            {
                _fishView1536.adapter.transform.localRotation = Quaternion.Euler(Vector3.zero);
                _fishView1536.adapter.transform.localScale = new Vector3(-1, 1, 1);
                _fishView1536.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else
            {
                _fishView1536.adapter.transform.localRotation = Quaternion.Euler(Vector3.zero);
                _fishView1536.adapter.transform.localScale = Vector3.one;
                _fishView1536.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }

        }

        /// <summary>
        /// Reads the view's own scale, not the adapter's: the adapter gets -1 only while the view's
        /// x scale is exactly 100, the value the pulse actions return to; any other value, such as
        /// a mid-pulse 110, gives 1.
        /// </summary>
        void SetModelDirChange()
        {
            if (_fishView1536.transform.localScale.x == 100)
            {
                _fishView1536.adapter.transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                _fishView1536.adapter.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        /// <summary>
        /// Loads the panel named after the fish resource once and reuses it, doing nothing more if
        /// loading fails. It goes 180 units up from a relative seat up to 2 and down from one above
        /// 2, 300 back along z, and fades in from 0 to 1 over 1 s.
        /// </summary>
        protected override void _CarrierBallPanel()
        {
            if (carrierBallPanel == null)
                carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId);
            if (carrierBallPanel == null)
                return;
            int seatid = Position.GetRelativeSeat(seatId);
            Vector3 pos = Position.GetSeatPositionUI(seatid);
            pos.y += seatid > 2 ? -180 : 180;
            pos.z += -300;
            carrierBallPanel.transform.localPosition = pos;
            carrierBallPanel.SetActive(false);
            carrierBallPanel.RunAction(GAction.Sequence(
                GAction.BlendTo(0, 0),
                GAction.Show(),
                GAction.BlendTo(1, 1)
            ));
            carrierBallPanel.transform.SetAsFirstSibling();
        }

        /// <summary>
        /// Binding sequence: a shake and the explode sound now, then 20 pulses of 115/100 (about
        /// 1.33 s) before struggle_2 at normal speed. After 0.9 s more comes the chain effect at
        /// the model, after 0.4 s the shackles at the player, after 0.4 s InitEffect, and after 1 s
        /// the first round through _ModelEffect.
        /// </summary>
        protected override void BossShake()
        {
            GameEffect.inst.ScreenShakeCustomize(1.5f, 0.05f);
            fishView.gameObject.RunAction(
                GAction.Sequence(
                    GAction.Repeat(GAction.Sequence(GAction.ScaleTo(1 / 30f, 115, 115, 115),
                                  GAction.ScaleTo(1 / 30f, 100, 100, 100)), 20),
                    GAction.CallFunc(() =>
                    {
                        _modelAnimator.CrossFade("struggle_2", 0.2f);
                        _modelAnimator.speed = 1;
                    }),
                    GAction.DelayTime(0.9f),
                    GAction.CallFunc(() =>
                    {
                        var effectGo = Asset.LoadPrefab(transform, "effect", "tiesuomolong_suolian");
                        effectGo.transform.localPosition = _modelGo.transform.localPosition;
                        Destroy(effectGo, 4f);
                    }),
                    GAction.DelayTime(0.4f),
                    GAction.CallFunc(() =>
                    {
                        // Setting _shacklesGo starts the per-frame grow-in in ShacklesAppare.
                        _shacklesGo = Asset.LoadPrefab(transform, "effect", "bullet_tiesuomolong");
                        _shacklesGo.transform.localPosition = _playerPos;
                        Audio.PlayEffect("boss_1536_bundle");
                    }),
                    GAction.DelayTime(0.4f),
                    GAction.CallFunc(() =>
                    {
                        InitEffect();
                    }),
                    GAction.DelayTime(1.0f),
                    GAction.CallFunc(() =>
                    {
                        _ModelEffect();
                    })
                )
             );
            Audio.PlayEffect("explode");
        }
        /// <summary>
        /// Each list must hold at least one item, since index 0 is read; every caught id fires the
        /// explode event with that item's count and dies in GameView for seatId.
        /// </summary>
        protected override void DealSmallFishDie(Dictionary<int, List<MsgCommonItem>> catchFishes)
        {
            foreach (var item in catchFishes)
            {
                int fishCatchId = item.Key;
                MsgCommonItem msgItem = item.Value[0];
                EventCenter.Trigger("inner_skill_explode_fish", 3, seatId, 0, fishCatchId, msgItem.itemCount, 1.0f, 0, false, fishId);
                GameView.inst.FishDie(fishCatchId, 3, seatId);
            }
        }
        /// <summary>
        /// counterGo is created by _CounterEffect during the awakening, and counting is limited to
        /// rounds from awakeRound on.
        /// </summary>
        protected override void _ExplodeEffect()
        {
            if (roundCounter >= awakeRound)
            {
                counterGo.NumberAdd();
            }
        }

        protected override void CameraEffect()
        {
            GameEffect.inst.ScreenShakeCustomize(1.5f, 0.2f);
        }
        void CameraEffect02()
        {
            GameEffect.inst.ScreenShakeCustomize(explodeEffectTime, 0.1f);
        }


        /// <summary>
        /// Announces the awakening, swaps the fight music for the awake track after 0.5 s, and
        /// calls PlayScreenEffect by name through MonoBehaviour.Invoke after 0.7 s.
        /// </summary>
        protected override void PlayAwakeEffect()
        {
            EventCenter.Trigger("boss_awake", fishId);
            gameObject.RunAction(
                   GAction.Sequence(
                     GAction.DelayTime(0.5f),
                     GAction.CallFunc(() =>
                     {
                         EventCenter.Trigger("special_game_music_end", fightMusic, "");
                         EventCenter.Trigger("special_game_music_begin", fightMusicAwake);
                     })
                 )
                );
            Invoke("PlayScreenEffect", 0.7f);
        }


        /// <summary>
        /// Per-frame after the grow-in: points the shackles from the player's battery to the lock
        /// node and sets their y scale to distance / 640, so a 320-unit gap gives 0.5 and a
        /// 640-unit gap gives 1.
        /// </summary>
        void Shackles()
        {
            if (_shacklesGo != null)
            {
                if (!_isShacklesAppare)
                {
                    return;
                }
                if (_lockNode != null)
                {
                    var node = _lockNode.position * 100;
                    var dir = (Vector2)_lockNode.position * 100 - _playerPos;
                    _shacklesGo.transform.up = dir;
                    var distance = Vector2.Distance(node, _playerPos);

                    _shacklesGo.transform.localScale = new Vector3(1, distance / 640, 1);
                }
            }
        }

        /// <summary>
        /// Per-frame grow-in before _isShacklesAppare is set: aims like Shackles but multiplies the
        /// length by timer / 0.5 s; e.g. 0.25 s in, a 640-unit gap gives y scale 0.5. Once the
        /// factor reaches 1, Shackles takes over. _lockNode must already be set, which InitFishView
        /// does.
        /// </summary>
        void ShacklesAppare()
        {
            if (_shacklesGo != null)
            {
                if (!_isShacklesAppare)
                {
                    var node = _lockNode.position * 100;
                    var dir = (Vector2)_lockNode.position * 100 - _playerPos;
                    _shacklesGo.transform.up = dir;
                    var distance = Vector2.Distance(node, _playerPos);

                    _shacklesAppareTimer += Time.deltaTime;
                    _shacklesAppareAlpha = _shacklesAppareTimer / _shacklesAppareTime;
                    _shacklesGo.transform.localScale = new Vector3(1, distance / 640 * _shacklesAppareAlpha, 1);
                    if (_shacklesAppareAlpha >= 1)
                        _isShacklesAppare = true;
                }
            }
        }
        /// <summary>
        /// Only the catching player's client, or one running that seat's robot, computes the
        /// explosion; other clients return at once. Before the awakening the center is the round's
        /// landing point, built as in PlayJumpEffectFly but converted with UI2View; in fury it is
        /// the origin. The ids from GetFishesInRangeEvenly go to NetSender.BossExplode with
        /// roundTime.
        /// </summary>
        protected override void _CaleExplodeFish()
        {
            if (Game.seatId != seatId && !RobotModel.isMyRobot(seatId))
            {
                return;
            }
            Vector2 centerPos;

            if (roundCounter < awakeRound)
            {

                var dstPosPercent = _relativeSeatId == 1 || _relativeSeatId == 3 ? _dstPositionsPercent1[CalcDstPosCounter()] : _dstPositionsPercent2[CalcDstPosCounter()];
                var dstPos = Position.UI2View(Position.Percent2ValueUI(dstPosPercent.x, dstPosPercent.y));
                if (seatId > 2)
                {
                    dstPos = -dstPos;
                }
                centerPos = dstPos;
            }
            else
            {
                centerPos = Vector2.zero;
            }

            var fishIds = GameView.inst.GetFishesInRangeEvenly(centerPos, 4, 2);
            NetSender.BossExplode(fishId, fishIds, roundTime, seatId);
        }
        /// <summary>
        /// Creates the combo counter under tran, logs a warning and stops if loading fails, then
        /// grows it from zero x and y scale to 1 and moves it to (0, 70, -400) over 0.5 s with
        /// cubic easing.
        /// </summary>
        protected override void _CounterEffect(Transform tran)
        {
            counterGo = Asset.LoadPrefab<GameEffectCounter>(tran, "effect", "effect_counter_1536");
            if (counterGo == null)
            {
                Debug.LogWarning("counterGo == null : " + fishId);
                return;
            }
            counterGo.gameObject.RunAction(GAction.Spawn
                (
                GAction.ScaleTo(0f, 0, 0, 1),
                GAction.ScaleTo(0.5f, 1, 1, 1).Ease(EaseType.CubicOut),
                GAction.MoveTo(0.5f, new Vector3(0, 70, -400)).Ease(EaseType.CubicOut)
                ));
        }
        /// <summary>
        /// Shackles runs before ShacklesAppare, so after the grow-in finishes, the stretch logic
        /// takes over only from the following frame.
        /// </summary>
        void Update()
        {
            Shackles();
            ShacklesAppare();
        }
    }



}
