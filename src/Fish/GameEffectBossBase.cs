/*
 * Plays the on-screen sequence for a caught boss fish and removes itself when the sequence ends or
 * the fish dies some other way. While enabled it listens to global events; Start reads per-boss
 * timings and prefab names from the boss config, and a matching catch event with boss type 3
 * starts a timed chain: the boss shakes, a carrier and score panel appear, and the model and
 * explosion rounds repeat through name-based Invoke calls until roundCounter reaches round. After
 * that the end effect plays: music changes, items drop and the big-win popup shows. Every step
 * reads the same fields (seatId, gain, round, roundCounter, carrierGo, counterGo), so Init must
 * have set fishView before any catch or round event arrives.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectBossBase : MonoBehaviour
    {
        /// <summary>
        /// Seat that caught the boss, set from the catch event; compared with Game.seatId to decide
        /// whether local-only steps run.
        /// </summary>
        protected int seatId;
        /// <summary>
        /// Total prize of the catch, parsed from the catch event and shown by the carrier ball and
        /// the big-win popup.
        /// </summary>
        protected long gain;
        /// <summary>
        /// Prize reported by the latest round event, passed to the rolling-number panel.
        /// </summary>
        protected long roundGain;
        /// <summary>
        /// Settle-box id from the optional twelfth catch argument; zero or less means no settle box
        /// is created or fetched.
        /// </summary>
        protected int boxId;
        protected int catchWeaponId;
        public int fishId;
        public int fishResId;
        protected int evtId;
        /// <summary>
        /// Number of model rounds to play: the catch event's round value plus one, so a value of 2
        /// gives 3 rounds.
        /// </summary>
        public uint round;
        /// <summary>
        /// Model rounds started so far, increased at the start of each _ModelEffect and compared
        /// with round and awakeRound.
        /// </summary>
        protected int roundCounter;
        /// <summary>
        /// Read from the optional eleventh catch argument, then increased by one together with
        /// round.
        /// </summary>
        protected int maxRound;
        public float explodeFishDieDelayTime;
        public float extendExplodeFishDieDelayTime;
        protected int[] scoreMultiple;
        public FishView fishView;
        protected GameEffectCounter counterGo;
        protected GameEffectBossPanelRoundGain roundRollingNumberGo;
        protected GameObject carrierGo;
        protected GameObject carrierBallGo;
        protected GameObject carrierBallPanel;
        protected Animator carrierAni;
        protected GameObject screenEffect;
        protected GameObject awakeMaskGo;
        /// <summary>
        /// When set, a fish_die for this boss also ends the boss background music before the effect
        /// is destroyed.
        /// </summary>
        public bool isLastWave = false;

        public float explodeTime = 2;
        public float extendExplodeTime = 2;
        public float roundTime = 4;
        public float extendRoundTime = 4;
        public string effectPrefab = "";
        public string explodePrefab = "";
        public string carrierPrefab = "";
        public string carrierBallPrefab = "";
        public string extendEffectPrefab = "";
        public string screenEdgeEffect = "";
        protected string bgMusic = "bg_boss_coming";
        protected string fightMusic = "boss_event_start";
        protected string fightEndMusic = "boss_event_end";
        protected string fightMusicAwake = "boss_event_start_awake";
        protected string fightEndMusicAwake = "boss_event_end_awake";
        /// <summary>
        /// Round number at which the boss wakes up; the catch event can replace the default of 5.
        /// </summary>
        public int awakeRound = 5;
        /// <summary>
        /// Extra seconds added to each round's length once the boss is awake, so 4 seconds becomes
        /// 6 with the defaults.
        /// </summary>
        protected float awakeRaiseTime = 2;
        protected float bigWinDelayTime = 1f;
        protected bool isAwake = false;
        protected bool isCarrierBall = false;
        /// <summary>
        /// Item ids that count as boss drops for this boss; Init replaces the list with the one
        /// from the config.
        /// </summary>
        protected List<int> dropItemId = new List<int>();
        /// <summary>
        /// Items from the catch result whose id is in dropItemId, dropped one by one when the end
        /// effect plays.
        /// </summary>
        protected List<int> dropList = new List<int>();

        /// <summary>
        /// Listeners are added here and removed in OnDisable, so the effect reacts only while its
        /// object is active.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Listen("catch_boss", OnEventCatchBoss);
            EventCenter.Listen("fish_die", OnEventFishDie);
            EventCenter.Listen("boss_catch_round", OnEventBossRound);
            EventCenter.Listen("boss_bullet_time", OnEventBulletTime);
            EventCenter.Listen("boss_event", OnEventBOSSEvent);
            Enable();
        }
        private void OnDisable()
        {
            EventCenter.Ignore("catch_boss", OnEventCatchBoss);
            EventCenter.Ignore("fish_die", OnEventFishDie);
            EventCenter.Ignore("boss_catch_round", OnEventBossRound);
            EventCenter.Ignore("boss_bullet_time", OnEventBulletTime);
            EventCenter.Ignore("boss_event", OnEventBOSSEvent);
            Disable();
            // Only the catching client with a positive box id asks for the settle box when the
            // effect goes away.
            if (boxId > 0 && seatId == Game.seatId)
            {
                GameEffectSettleBox.GetSettleBox(boxId, evtId);
            }
        }

        protected virtual void Enable() { }
        protected virtual void Disable() { }

        private void Start()
        {
            Init();
        }

        /// <summary>
        /// Finds the boss view in whichever game view is active and copies timings and prefab names
        /// from that boss's config. If the view or the config is missing, it returns early and the
        /// defaults set in the field initialisers stay in place.
        /// </summary>
        protected virtual void Init()
        {
            if (Game.isSingleMode)
            {
                fishView = GameViewSingleMode.inst.GetFishByFishId(fishId);
            }
            else
            {
                fishView = GameView.inst.GetFishByFishId(fishId);
            }
            if (fishView == null) {
                Debug.LogWarning("fishNode == null:" + fishId);
                return;
            }
            var config = Config.GetConfigBossEffect(fishView.fishResId);
            if (config == null)
            {
                Debug.LogWarning("config == null :" + fishId + "  fishResId:" + fishView.fishResId);
                return;
            }
            Debug.LogWarning("Init BOSS effect:" + fishView.fishResId);
            explodeTime = config.explodeTime;
            extendExplodeTime = config.extendExplodeTime;
            roundTime = config.roundTime;
            extendRoundTime = config.extendRoundTime;
            explodeFishDieDelayTime = config.explodeFishDieDelayTime;
            extendExplodeFishDieDelayTime = config.extendExplodeFishDieDelayTime;
            effectPrefab = config.effectPrefab;
            explodePrefab = config.explodePrefab;
            carrierPrefab = config.carrierPrefab;
            carrierBallPrefab = config.carrierBallPrefab;
            extendEffectPrefab = config.extendEffectPrefab;
            screenEdgeEffect = config.screenEdgeEffect;
            // The config's list is assigned directly, so dropItemId and the config share one list.
            dropItemId = config.dropItemId;
            fishResId = fishView.fishResId;
        }

        /// <summary>
        /// Ends the effect when its boss dies in any other way than through the round explosions.
        /// </summary>
        protected virtual void OnEventFishDie(params object[] arr)
        {
            int _fishId = (int)arr[0];
            // This local hides the seatId field; it only decides whether the effect is destroyed.
            int seatId = (int)arr[2];
            if (_fishId != fishId)
            {
                return;
            }
            // A third argument of 3 leaves the effect alive; DealSmallFishDie passes 3 in the same
            // position of its FishDie calls.
            if (seatId != 3)
            {
                if (isLastWave)
                {
                    EventCenter.Trigger("special_game_music_end", bgMusic);
                }
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Starts the boss sequence for this fish. The argument order is fixed: 0 boss type, 1
        /// seat, 3 fish id, 4 item list, 5 weapon id, 6 round count, 7 gain, and optionally 8
        /// carrier-ball flag, 9 awake round, 10 max round, 11 box id. Any boss type other than 3
        /// removes the effect at once.
        /// </summary>
        protected virtual void OnEventCatchBoss(params object[] arr)
        {
            int _fishId = (int)arr[3];
            if (_fishId != fishId)
            {
                return;
            }
            int bossType = (int)arr[0];
            seatId = (int)arr[1];
            catchWeaponId = (int)arr[5];
            // The trailing arguments are read only when present, so shorter event payloads keep
            // the field defaults.
            if (arr.Length > 8)
            {
                isCarrierBall = (bool)arr[8];
            }
            if (arr.Length > 9)
            {
                awakeRound = (int)arr[9];
            }
            if (arr.Length > 10)
            {
                maxRound = (int)arr[10];
            }
            if (arr.Length > 11)
            {
                boxId = (int)arr[11];
            }

            if (bossType == 3)
            {
                // The boxed value must be an int before the cast to uint; for example 2 becomes
                // round 3 after the increment.
                round = (uint)(int)arr[6];
                round++;
                maxRound++;
                // Parsing the text form accepts a boxed int, a boxed long or a numeric string
                // alike.
                gain = long.Parse(arr[7].ToString());
                if (seatId == Game.seatId)
                {
                    // Only the catching client registers the property event; its id is later
                    // passed to the settle box and the big-win popup.
                    evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60, gain, 101);
                }
                BossShake();
                GameEffect.inst.GoldBigExplode(fishView, 1f);
                Audio.PlayEffect("boss_" + fishView.fishResId + "_shout");
                // With a carrier ball and a single round the short path runs; every other catch
                // runs the multi-round sequence.
                if (isCarrierBall && round == 1)
                {
                    _DieEventNormal();
                }
                else
                {
                    _DieEventRound();
                }
                // The drop filter runs after the animations have been scheduled, and a null item
                // list just skips it.
                var gainList = (List<MsgCommonItem>)arr[4];
                if (gainList == null)
                {
                    return;
                }
                for (int i = 0; i < gainList.Count; ++i)
                {
                    var item = gainList[i];
                    // An id listed twice in dropItemId adds the same item twice to dropList.
                    foreach (var id in dropItemId)
                    {
                        if (item.itemId == id) {
                            dropList.Add(item.itemId);
                        }
                    }
                }
            }
            else
            { 
                Destroy(gameObject);
            }
        }
        /// <summary>
        /// Updates the rolling round-prize panel and kills the small fish caught in this round. The
        /// panel is built the first time, or again if it was lost, under carrierBallPanel; if
        /// either prefab fails to load, this round's prize and small-fish deaths are skipped.
        /// </summary>
        protected virtual void OnEventBossRound(params object[] arrs)
        {
            int bossId = (int)arrs[0];
            if (bossId != fishId)
            {
                return;
            }
            // Unboxing needs a boxed long here; a boxed int throws an invalid cast.
            roundGain = (long)arrs[2];
            if (roundCounter == 0 || roundRollingNumberGo == null)
            {
                if (carrierBallPanel == null)
                {
                    carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId);
                }
                if (carrierBallPanel == null)
                {
                    return;
                }
                roundRollingNumberGo = Asset.LoadPrefab<GameEffectBossPanelRoundGain>(carrierBallPanel.transform, "effect", "panel_round_rolling_number");
                if (roundRollingNumberGo == null)
                {
                    return;
                }
                roundRollingNumberGo.bossId = fishId;
            }
            // Rolling lasts 4 seconds once roundCounter has reached awakeRound and 2 seconds
            // before that.
            var playTime = roundCounter >= awakeRound ? 4f : 2f;
            roundRollingNumberGo.StartRolling(roundGain, playTime);
            var fishesDic = (Dictionary<int, List<MsgCommonItem>>)arrs[3];
            DealSmallFishDie(fishesDic);
        }

        /// <summary>
        /// Each entry maps a small fish id to its item list; the first item's count becomes the
        /// prize shown for that fish, so every list must have at least one item.
        /// </summary>
        protected virtual void DealSmallFishDie(Dictionary<int, List<MsgCommonItem>> catchFishes)
        {
            foreach (var pair in catchFishes)
            {
                var fishId = pair.Key;
                var items = pair.Value[0];
                // The boss's own id goes last, so listeners can link the small-fish explosion to
                // this boss.
                EventCenter.Trigger("inner_skill_explode_fish", 3, seatId, 0, fishId, items.itemCount, 1f, 0, false, this.fishId);
                GameView.inst.FishDie(fishId, 3, seatId, null, 0f, 0f);
            }
        }

        /// <summary>
        /// Single-round carrier-ball path: after 1.5 seconds the ball appears and the boss music
        /// stops, and the whole effect removes itself 15 seconds after that.
        /// </summary>
        void _DieEventNormal()
        {
            Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
            gameObject.RunAction(GAction.Sequence( GAction.DelayTime(1.5f),
                GAction.CallFunc(() =>
                {
                    _CarrierBallEffect(fishPos);
                    EventCenter.Trigger("special_game_music_end", bgMusic);
                }), GAction.DelayTime(15f), GAction.RemoveSelf()));
            if (boxId > 0)
            {
                GameEffectSettleBox.Create(gameObject, boxId, evtId);
            }

        }

        /// <summary>
        /// Drops a ball at the boss's screen position, grows it, then flies it toward the catching
        /// seat with the rolling gain on it.
        /// </summary>
        protected void _CarrierBallEffect(Vector2 _fishPos)
        {
            Vector3 targetCarrierPos = new Vector3(_fishPos.x, _fishPos.y, 0);

            int relativeSeat = Position.GetRelativeSeat(seatId);
            Vector3 seatPosition = (Vector3)Position.GetSeatPositionUI(relativeSeat);
            // Seats with relative index above 2 aim 200 units below the seat point, the others 200
            // above.
            seatPosition.y += relativeSeat > 2 ? -200 : 200;
            // The flight time grows with the logarithm of the distance: 99 units gives 2 seconds
            // and 999 units gives 3 seconds.
            float length = Mathf.Log10(Vector2.Distance(seatPosition, _fishPos) + 1f);//计算运动距离

            carrierBallGo = Asset.LoadPrefab(transform, "effect", carrierBallPrefab);
            if (carrierBallGo == null)
            {
                Debug.LogWarning("carrierBallGo == null :" + fishId + "    " + carrierBallPrefab);
                return;
            }

            Vector3 fishPosRestrcit = (Vector3)_CarrierEffectPositionRestrcit(targetCarrierPos);
            carrierBallGo.transform.localPosition = fishPosRestrcit;
            // Starts at zero scale so the ScaleTo step below makes the ball pop in.
            carrierBallGo.transform.localScale = Vector3.zero;

            carrierBallGo.RunAction(GAction.Sequence(
                //播放粒子特效
                GAction.CallFunc(() =>
                {
                    GameObject fx = Asset.LoadPrefab(this.transform, "effect", "drop_ray");
                    if (fx == null)
                    {
                        Debug.LogWarning("drop_ray == null : " + fishId);
                        return;
                    }

                    fx.transform.localPosition = fishPosRestrcit;
                }),
                GAction.DelayTime(1.6f / 60f * 34f),
                GAction.ScaleTo(0.2f, 1f, 1, 1),
                GAction.DelayTime(1.6f / 60f * 17f),
                GAction.CallFunc(() =>
                {
                    _CarrierBallRollingNum();
                    _CarrierBallPanel();
                }),
                //移动到奖池
                GAction.MoveTo(length, seatPosition).Ease(EaseType.CubicOut)
            ));

            Audio.PlayEffect("boss_carrier_drop");
        }

        /// <summary>
        /// Puts the gain number on the carrier ball and schedules the whole effect object to be
        /// destroyed 5 seconds later.
        /// </summary>
        protected void _CarrierBallRollingNum()
        {
            var rollingNumberGo = Asset.LoadPrefab<GameEffectCarrierBallFloatNumber>(carrierBallGo.transform, "effect", "rollingNumber");
            if (rollingNumberGo == null)
            {
                return;
            }
            rollingNumberGo.gain = gain;
            rollingNumberGo.seatId = seatId;
            rollingNumberGo.transform.localPosition += new Vector3(0, -40, 0);
            Destroy(gameObject, 5f);
        }

        /// <summary>
        /// Shows the boss score panel and fades it in from fully transparent over one second.
        /// </summary>
        protected virtual void _CarrierBallPanel()
        {
            if (carrierBallPanel == null)
            {
                carrierBallPanel = Asset.LoadPrefab(transform, "effect", "panel_" + fishView.fishResId);
            }
            if (carrierBallPanel == null)
            {
                return;
            }
            int relativeSeat = Position.GetRelativeSeat(seatId);
            Vector3 seatPosition = (Vector3)Position.GetSeatPositionUI(relativeSeat);
            seatPosition.y += relativeSeat > 2 ? -180 : 180;
            seatPosition.z += -300;
            // The near-seat position is kept only for the single-round carrier-ball case;
            // otherwise the panel goes to the fixed boss score panel position and all its children
            // are moved to the UI layer.
            if (!isCarrierBall || round != 1)
            {
                seatPosition = (Vector3)Position.GetBossScorePanelPositionUI();
                foreach (var item in carrierBallPanel.GetComponentsInChildren<Transform>())
                {
                    item.gameObject.layer = LayerMask.NameToLayer("UI");
                }
            }
            carrierBallPanel.transform.localPosition = seatPosition;
            carrierBallPanel.SetActive(false);
            carrierBallPanel.RunAction(GAction.Sequence(
                GAction.BlendTo(0, 0),
                GAction.Show(),
                GAction.BlendTo(1, 1)
                ));
            // As the first sibling, the panel comes before the effect's other children in the
            // hierarchy.
            carrierBallPanel.transform.SetAsFirstSibling();
        }

        /// <summary>
        /// Moves the score panel back beside the catching seat at the end and removes it: 1.5
        /// seconds wait, a 2 second move, 2 more seconds, then removal.
        /// </summary>
        protected void _PanelRecovery()
        {
            if (carrierBallPanel == null)
            {
                return;
            }
            int relativeSeat = Position.GetRelativeSeat(seatId);
            Vector3 seatPosition = (Vector3)Position.GetSeatPositionUI(relativeSeat);
            seatPosition.y += relativeSeat > 2 ? -180 : 180;
            seatPosition.z += -300;
            carrierBallPanel.RunAction(GAction.Sequence(
                GAction.DelayTime(1.5f),
                GAction.MoveTo(2f, seatPosition).Ease(EaseType.CubicOut),
                GAction.DelayTime(2f),
                GAction.RemoveSelf()
                ));
        }

        /// <summary>
        /// 轮次爆炸死亡动画
        /// </summary>
        protected virtual void _DieEventRound()
        {
            // The boss position is read now, before the shake sequence removes the boss view.
            Vector2 fishPos = GameView.inst.GetFishPosUI(fishId);
            // At 1.5 seconds the carrier and the score panel appear, and 3 seconds later the first
            // model round starts.
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1.5f),
                GAction.CallFunc(() =>
                {
                    _CarrierEffect(fishPos);
                    _CarrierBallPanel();
                }), GAction.DelayTime(3f), GAction.CallFunc(() =>
                {
                    _ModelEffect();
                })
                ));
        }

        /// <summary>
        /// Plays one round: counts it, loads the model, and triggers the explosion at explodeTime
        /// and the small-fish explosion explodeFishDieDelayTime later, then removes the model when
        /// the round's time is up. If the model prefab fails to load, the method returns before
        /// OnModelEffectFinish, so no further round or end effect is scheduled.
        /// </summary>
        protected virtual void _ModelEffect()
        {
            roundCounter++;
            var modelGo = Asset.LoadPrefab(transform, "effect", effectPrefab);
            if (modelGo == null)
            {
                return;
            }
            // With awakeRound 5, rounds 5 and later last roundTime plus awakeRaiseTime, such as 6
            // seconds instead of 4.
            var playTime = ((awakeRound - 1) < roundCounter) ? roundTime + awakeRaiseTime : roundTime;
            modelGo.RunAction(GAction.Sequence(
                GAction.DelayTime(explodeTime),
                GAction.CallFunc(() =>
                {
                    this._ExplodeEffect();
                }),
                GAction.DelayTime(explodeFishDieDelayTime),
                GAction.CallFunc(() =>
                {
                    _CaleExplodeFish();
                }),
                GAction.DelayTime(playTime - explodeTime - explodeFishDieDelayTime),
                GAction.RemoveSelf()));
            OnModelEffectFinish();
            Audio.PlayEffect("boss_" + fishView.fishResId + "_bonus");
        }

        /// <summary>
        /// Schedules the next step from the current round's length: another round while
        /// roundCounter is below round, and the end effect once it reaches round.
        /// </summary>
        protected virtual void OnModelEffectFinish()
        {
            var playTime = ((awakeRound - 1) < roundCounter) ? roundTime + awakeRaiseTime : roundTime;
            if (roundCounter < round)
            {
                // Invoke looks methods up by their name string, so renaming _ModelEffect,
                // PlayEndEffect or PlayAwakeEffect breaks these calls without a compile error.
                Invoke("_ModelEffect", playTime);
            }
            else
            {
                Invoke("PlayEndEffect", playTime);
            }
            // The awake transition is set up during the round just before awakeRound, and only if
            // the boss has that many rounds; with awakeRound 5 and round 6 it begins roundTime
            // after round 4 starts.
            if (roundCounter == awakeRound - 1 && awakeRound <= round)
            {
                isAwake = true;
                Invoke("PlayAwakeEffect", roundTime);
            }
        }

        /// <summary>
        /// Ends the boss show on one timeline: the music changes at once and the panel flies back,
        /// then at 1.5 seconds boss_end fires and items drop, at 2.5 seconds the rolling number
        /// finishes, at 2.5 seconds plus bigWinDelayTime the big win shows and the screen effects
        /// close, and 6 seconds later the rating or share check runs before the effect removes
        /// itself.
        /// </summary>
        protected virtual void PlayEndEffect()
        {
            // The carrier fades out and the counter disappears only when every round has been
            // played.
            if (roundCounter >= round)
            {
                if (carrierGo != null)
                {
                    carrierGo.RunAction(GAction.Sequence(GAction.DelayTime(1.0f), GAction.BlendTo(1, 0), GAction.RemoveSelf()));
                }
                if (counterGo != null)
                {
                    counterGo.DisappareEffect(1f);
                }
            }
            BGMusicEnd();
            _PanelRecovery();
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1.5f),
                GAction.CallFunc(() =>
                {
                    EventCenter.Trigger("boss_end", fishId, fishResId);
                    ItemDrop();
                }), GAction.DelayTime(1f), GAction.CallFunc(() =>
                {
                    if (roundRollingNumberGo != null)
                    {
                        roundRollingNumberGo._NumberTextRollingEnd();
                    }
                })
                , GAction.DelayTime(bigWinDelayTime), GAction.CallFunc(() =>
                {
                    if (seatId == Game.seatId)
                    {
                        GameEffect.inst.BigWin(gain, evtId, boxId);
                    }
                    DisPlayScreenEffect();
                    DisPlayAwakeEffect();
                })
                , GAction.DelayTime(6f), GAction.CallFunc(() =>
                {
                    // GetRating opens the rating popup when it returns true, and in that case the
                    // share step is skipped.
                    if (GetRating() == false && seatId == Game.seatId)
                    {
                        ShareMgr.inst.gainChip = gain;
                        ShareMgr.inst.bossId = fishView.fishResId;
                        // Share info is sent only when the gain divided by the catching weapon's
                        // multiple reaches the configured minimum.
                        if (gain / Config.GetWeapon(catchWeaponId).multiple >= ShareMgr.inst.miniBossMul)
                        {
                            NetSender.SendShareInfo("wx_share_3d_activity", ShareMgr.inst.shareFrom[2], ShareMgr.inst.bossId);
                        }
                    }
                }),
                GAction.RemoveSelf()));
        }

        /// <summary>
        /// Brings in the carrier: it appears at the boss's position, grows from zero, then moves to
        /// the screen centre at depth -400; the counter and the switch to fight music come just
        /// before that move.
        /// </summary>
        protected virtual void _CarrierEffect(Vector2 _fishPos)
        {
            Vector3 targetCarrierPos = new Vector3(_fishPos.x, _fishPos.y, 0);
            Vector3 destination = new Vector3(0, 0, -400);

            carrierGo = Asset.LoadPrefab(transform, "effect", carrierPrefab);
            if (carrierGo == null)
            {
                Debug.LogWarning("carrierGo == null :" + fishId);
                return;
            }
            // A carrier without an Animator still plays; _ExplodeEffect then skips the explode
            // clip.
            carrierAni = carrierGo.GetComponentInChildren<Animator>();
            if (carrierAni == null)
            {
                Debug.LogWarning("carrierGo.animator == null");
            }

            Vector3 fishPosRestrcit = (Vector3)_CarrierEffectPositionRestrcit(targetCarrierPos);
            carrierGo.transform.localPosition = fishPosRestrcit;
            carrierGo.transform.localScale = Vector3.zero;
            carrierGo.RunAction(GAction.Sequence(
                //播放粒子特效
                GAction.CallFunc(() =>
                {
                    GameObject fx = Asset.LoadPrefab(this.transform, "effect", "drop_ray");
                    if (fx == null)
                    {
                        Debug.LogWarning("drop_ray == null : " + fishId);
                        return;
                    }
                    fx.transform.localPosition = fishPosRestrcit;
                }),
                GAction.DelayTime(1.6f / 60f * 34f),
                GAction.ScaleTo(0.2f, 1f, 1, 1),
                GAction.DelayTime(1.6f / 60f * 17f),//放大完播放出现炮弹动画需要时间
                GAction.CallFunc(() =>
                {
                    _CounterEffect(transform);
                    EventCenter.Trigger("special_game_music_end", bgMusic, "");
                    EventCenter.Trigger("special_game_music_begin", fightMusic);
                }),
                //移动到屏幕内
                GAction.MoveTo(1f, destination).Ease(EaseType.CubicOut)
            ));
            Audio.PlayEffect("boss_" + fishView.fishResId + "_carrier");
        }

        /// <summary>
        /// Loads the round counter under the given parent and, all at the same time, sets its scale
        /// to zero, grows it to full size and moves it to a point 70 units above the centre, over
        /// half a second.
        /// </summary>
        protected virtual void _CounterEffect(Transform tran)
        {
            counterGo = Asset.LoadPrefab<GameEffectCounter>(tran, "effect", "effect_counter");
            if (counterGo == null)
            {
                Debug.LogWarning("counterGo == null : " + fishId);
                return;
            }

            counterGo.gameObject.RunAction(GAction.Spawn(GAction.ScaleTo(0f, 0, 0, 1),
                GAction.ScaleTo(0.5f, 1, 1, 1).Ease(EaseType.CubicOut),
                GAction.MoveTo(0.5f, new Vector3(0, 70f, -400)).Ease(EaseType.CubicOut)));
        }

        /// <summary>
        /// Explosion moment of one round: the screen shakes if the explode prefab loaded, the
        /// carrier jumps to 1.5 times its scale and settles back over one second, the awake coins
        /// play, and the counter counts one more round.
        /// </summary>
        protected virtual void _ExplodeEffect()
        {
            GameObject mExplodeEffectGo = Asset.LoadPrefab(transform, "effect", explodePrefab);
            if (mExplodeEffectGo != null)
            {
                CameraEffect();
            }
            if (carrierGo != null)
            {
                carrierGo.RunAction(GAction.Sequence(GAction.ScaleBy(0f, 1.5f, 1.5f, 1), GAction.ScaleTo(1f, 1, 1, 1)));
            }
            if (carrierAni != null)
            {
                carrierAni.Play("explodeClip");
            }
            _AwakeExplodeEffect();
            counterGo.NumberAdd();
        }

        /// <summary>
        /// Coin burst played only in rounds at or after awakeRound.
        /// </summary>
        protected void _AwakeExplodeEffect()
        {
            if (roundCounter >= awakeRound)
            {
                GameEffectFakeCoin.Inst().PlayAveragePos(seatId, 3, 2, 100, false, true);
            }
        }

        /// <summary>
        /// Signals boss_awake, covers the scene with the mask far back at depth 10000, switches to
        /// awake fight music after half a second and adds the screen-edge effect after 0.7 seconds.
        /// </summary>
        protected virtual void PlayAwakeEffect()
        {
            EventCenter.Trigger("boss_awake", fishId);
            awakeMaskGo = Asset.LoadPrefab(transform, "effect", "boss_mask");
            awakeMaskGo.transform.localPosition = new Vector3(0, 0, 10000);
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(0.5f), GAction.CallFunc(() =>
            {
                EventCenter.Trigger("special_game_music_end", fightMusic, "");
                EventCenter.Trigger("special_game_music_begin", fightMusicAwake);
            })));
            Invoke("PlayScreenEffect", 0.7f);
        }

        /// <summary>
        /// Plays the mask's disappear clip and destroys the mask one second later, then also
        /// removes the screen-edge effect.
        /// </summary>
        protected void DisPlayAwakeEffect()
        {
            if (awakeMaskGo != null)
            {
                awakeMaskGo.GetComponent<Animation>().Play("boss_awake_mask_disappare");
                Destroy(awakeMaskGo, 1);
            }
            DisPlayScreenEffect();
        }

        /// <summary>
        /// If an object with the effect's name already exists in the scene, it is reused rather
        /// than loaded again, so only one copy is shown at a time.
        /// </summary>
        public void PlayScreenEffect()
        {
            var prefabGoName = this.screenEdgeEffect;
            screenEffect = GameObject.Find(prefabGoName);
            if (screenEffect != null)
                return;

            screenEffect = Asset.LoadPrefab(transform, "effect", prefabGoName);

        }

        public void DisPlayScreenEffect()
        {
            if (screenEffect)
            {
                GameObject.Destroy(screenEffect);
            }
        }

        /// <summary>
        /// Reports the fish caught by this round's explosion to the server. Only the client owning
        /// the catching seat, or its robot, sends the report; other clients return.
        /// </summary>
        protected virtual void _CaleExplodeFish()
        {
            if (Game.seatId != seatId && !RobotModel.isMyRobot(seatId))
            {
                return;
            }
            var fishesInexplode = GameView.inst.GetFishesInRangeEvenly(Vector2.zero, 10f, 2f);
            NetSender.BossExplode(fishId, fishesInexplode, roundTime, seatId);
            if (Game.isLzlAudioOpen)
            {
                if (roundCounter == 5)
                {
                    Audio.PlayEffect("linzhiling_bosslast");
                }
            }


        }

        /// <summary>
        /// Returns the position exactly as given; both carrier effects place their objects through
        /// it.
        /// </summary>
        protected Vector2 _CarrierEffectPositionRestrcit(Vector2 fishPos)
        {
            var posRestrcit =  fishPos;
            return posRestrcit;
        }

        /// <summary>
        /// Shakes the screen and pulses the boss view 20 times, each pulse lasting 4/60 of a
        /// second, so about 1.33 seconds, and then removes the boss view.
        /// </summary>
        protected virtual void BossShake()
        {
            GameEffect.inst.ScreenShakeCustomize(1.5f, 0.05f);
            fishView.gameObject.RunAction(GAction.Sequence(GAction.Repeat(GAction.Sequence(GAction.ScaleTo(2f / 60f, 1.1f, 1.1f, 1.1f), GAction.ScaleTo(2f / 60f, 1f, 1f, 1f)), 20), GAction.RemoveSelf()));
            Audio.PlayEffect("explode");
        }

        /// <summary>
        /// Returns true and opens the rating popup when Rating.source is positive; otherwise
        /// returns false without side effects.
        /// </summary>
        protected bool GetRating()
        {
            if (Rating.source > 0)
            {
                UIPopup.Load("ui_rating", "rating", false);
                return true;
            }
            return false;
        }

        protected virtual void CameraEffect()
        {
            GameEffect.inst.ScreenShake_2();
        }

        /// <summary>
        /// Stops the fight music, starts the matching end tune and stops that tune 2.3 seconds
        /// later; isAwake picks the awake or normal pair.
        /// </summary>
        protected virtual void BGMusicEnd()
        {
            if (isAwake)
            {
                EventCenter.Trigger("special_game_music_end", fightMusicAwake, "");
                EventCenter.Trigger("special_game_music_begin", fightEndMusicAwake);
            }
            else
            {
                EventCenter.Trigger("special_game_music_end", fightMusic, "");
                EventCenter.Trigger("special_game_music_begin", fightEndMusic);
            }
            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(2.3f), GAction.CallFunc(() =>
            {
                if (isAwake)
                {
                    EventCenter.Trigger("special_game_music_end", fightEndMusicAwake);
                }
                else
                {
                    EventCenter.Trigger("special_game_music_end", fightEndMusic);
                }
            })));
        }

        //子弹/时间bossevnt
        protected virtual void OnEventBulletTime(params object[] arr) { }
        protected virtual void OnEventBOSSEvent(params object[] arr) { }

        /// <summary>
        /// Drops each queued item in order, passing the item count and the item's index.
        /// </summary>
        protected virtual void ItemDrop()
        {
            if (dropList.Count == 0) { return; }
            for (int i = 0; i < dropList.Count; ++i) {
                ItemDropSingle(dropList[i], dropList.Count, i);
            }
        }

        /// <summary>
        /// Shows one dropped item: it grows to 1.2 in half a second, settles to 1, waits 1.75
        /// seconds, then flies to the catching seat's battery while shrinking. Flight time is
        /// distance divided by 300, so 600 units takes 2 seconds.
        /// </summary>
        protected virtual void ItemDropSingle(int _id, int itemKindNum, int index)
        {
            Vector2 posturnet = Position.GetBatteryPositionUI(Position.GetRelativeSeat(seatId));
            float moveTime = Vector2.Distance(Vector2.zero, posturnet) / 300;
            GameObject go = Asset.LoadPrefab(transform, "effect", "drop_cannon");
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.zero;
            go.RunAction(GAction.Sequence(
                GAction.ScaleTo(30.0f / 60.0f, 1.2f, 1.2f, 1), GAction.ScaleTo(6.0f / 60.0f, 1f, 1f, 1f), GAction.DelayTime(105.0f / 60.0f),
                GAction.Spawn(
                GAction.MoveTo(moveTime, posturnet).Ease(EaseType.CubicOut), GAction.ScaleTo(moveTime, 0.3f, 0.3f, 1).Ease(EaseType.CubicOut)
                ), GAction.RemoveSelf()));
            string iconName = Config.GetItemIcon(_id);
            Image image = go.GetComponentInChildren<Image>();
            image.sprite = Asset.LoadSprite("atlas_icon", iconName);
            PlayDropIdloAudio(_id);
        }

        /// <summary>
        /// Plays one voice clip when the item matches a turret config, stopping at the first match,
        /// and plays the wing clip once for every matching wing config.
        /// </summary>
        protected void PlayDropIdloAudio(int itemId)
        {
            if (Game.isLzlAudioOpen)
            {
                var config = Config.GetAllPaotai();
                foreach (var pao in config)
                {
                    if (pao.item_id == itemId)
                    {
                        Audio.PlayEffect("linzhiling_paotai");
                        break;
                    }
                }

                var configWing = Config.GetConfigWings();
                foreach (var wing in configWing)
                {
                    if (wing.wingId == itemId)
                    {
                        Audio.PlayEffect("linzhiling_chibang");
                    }
                }
            }
        }
    }
}
