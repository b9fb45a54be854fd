/*
 * Runs a drill bonus for one seat. Init flies a marker from the caught fish to the seat's fire
 * position and then sets readyFire; the owner fires by touch or, after a countdown, automatically,
 * while a robot fires after a random delay, each sending DrillFire. OnEventDrillFire spawns the
 * bullet, which Update moves along timed edge-to-edge segments, bouncing, shaking the screen and
 * reporting hit fish. After "drill_over" it slows down, swaps to a second bullet at the next edge
 * and, 3.5 s later, explodes once it enters the central box, and "drill_explode" then shows the
 * gain on a turntable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectDrill : MonoBehaviour
    {
        private int seatId;
        private int relativeSeat;
        private int drillFishId;
        private int fishResId;
        private int skillId;
        private Transform transDrill;
        /// <summary>
        /// Distance in design units per Utils.Tick unit; _MoveToEdgePoint divides segment length by
        /// it, and "drill_over" lowers it to 0.85.
        /// </summary>
        private float speed = 1.75f;
        private Vector2 moveDir;
        /// <summary>
        /// Offsets for the root shake: horizontal for side edges, vertical for top and bottom
        /// edges.
        /// </summary>
        private Vector2 screenShakeH = new Vector2(0.05f, 0);
        private Vector2 screenShakeV = new Vector2(0, 0.05f);
        /// <summary>
        /// Start and end ticks of the current segment; Update interpolates between prevPoint and
        /// nextPoint with them.
        /// </summary>
        private long prevCollideTick;
        private long nextCollideTick;
        private Vector2 prevPoint;
        private Vector2 nextPoint;
        /// <summary>
        /// Fish already hit, so one pass does not report them twice; cleared every 30 frames.
        /// </summary>
        private List<int> collideFishes = new List<int>();
        /// <summary>
        /// x and y hold the minimum and maximum x of the explosion box; z and w hold the minimum
        /// and maximum y.
        /// </summary>
        private Vector4 explodeBoundary;
        private bool readyExplode = false;
        private bool alreadyFire;
        private bool readyFire = false;
        /// <summary>
        /// Cleared by "drill_over"; while false no collisions are checked, and the next edge swaps
        /// the bullet.
        /// </summary>
        private bool hasEnergy = true;
        private bool showTrail = true;
        private TouchListener listener;

        private GameObject gameRoot;


        private float timer;
        private float deltaTime;

        // Gained money of this effect
        long gain = 0;

        // Title
        private GameObject titlePanel;
        private GameObject turntableGo;
        private Animator titlePanelAni;

        // Mine or robot
        bool isRobot = false;

        // Countdown
        float shootTimer = 33f;
        /// <summary>
        /// shootTimer starts one second above countdownTime, so the countdown appears after 1 s and
        /// auto-fire happens at 0, 33 s after spawn.
        /// </summary>
        float countdownTime = 32f;
        Text countdownText;

        protected GameObject awakeMaskGo;

        // Event id
        int evtId;

        public void Init(int seatId, Vector2 fishPos, int fishId, int fishResId)
        {
            this.seatId = seatId;
            this.isRobot = RobotModel.isMyRobot(seatId);
            this.drillFishId = fishId;
            this.fishResId = fishResId;
            // Only the local player's drill takes touch input.
            if (seatId == Game.seatId)
                InitTouchListener();

            relativeSeat = Position.GetRelativeSeat(seatId);
            Vector2 pxlFirePosition = Position.GetFirePositionUI(relativeSeat);

            _InitExplodeBoundary();

            _InitTitlePanel();

            GameObject go = Asset.LoadPrefab(transform, "effect", "crab_ztp", true);
            go.transform.localPosition = fishPos;
            // Relative seats above 2 are at the top of the screen, so the marker is flipped to
            // face down.
            if (relativeSeat > 2)
            {
                go.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
            }
            // Marker timeline: wait 1.5 s, move for 1.6 s while scaling up and back down in 0.8 s
            // steps, become ready to fire, then shrink in 0.3 s and remove itself.
            go.RunAction(GAction.Sequence(GAction.DelayTime(1.5f),
                            GAction.Spawn(
                                GAction.MoveTo(1.6f, pxlFirePosition),
                                GAction.Sequence(GAction.ScaleTo(0.8f, 3, 3, 1), GAction.ScaleTo(0.8f, 1, 1, 1))), GAction.CallFunc(delegate ()
                                {
                                    readyFire = true;
                                    EventCenter.Trigger("drill_set", seatId);
                                    if (RobotModel.isMyRobot(seatId))
                                    {
                                        // A robot fires at a random point 2 to 6 s after the drill
                                        // is ready.
                                        Invoke("DelayFire", UnityEngine.Random.Range(2f, 6f));
                                    }
                                    if (seatId == Game.seatId)
                                    {
                                        WingTip.Inst.Show("fish_text_launch");
                                    }
                                }), GAction.ScaleTo(0.3f, 0, 0, 1), GAction.RemoveSelf()));

            gameRoot = GameObject.Find("Root3D");

            InitSkillId();
        }

        void InitSkillId()
        {
            // Only fish 1401 and 1406 are mapped; any other id leaves skillId at 0.
            if (fishResId == 1401)
            {
                skillId = 5115;
            }

            if (fishResId == 1406)
            {
                skillId = 5118;
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("drill_fire", OnEventDrillFire);
            EventCenter.Listen("drill_over", OnEventDrillOver);
            EventCenter.Listen("drill_explode", OnEventDrillExplode);
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        void OnDisable()
        {
            EventCenter.Ignore("drill_fire", OnEventDrillFire);
            EventCenter.Ignore("drill_over", OnEventDrillOver);
            EventCenter.Ignore("drill_explode", OnEventDrillExplode);
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }

        public void InitTouchListener()
        {
            listener = new TouchListener();
            // swallow is set so the touch is kept by the drill while it aims.
            listener.swallow = true;
            listener.onTouchBegin += OnTouchBegin;
            listener.onTouchMove += OnTouchMove;
            listener.onTouchEnd += OnTouchEnd;
            TouchEngine.Add(listener);
        }

        public bool OnTouchBegin(Vector2 ptUI)
        {
            // Touches are refused until the marker has reached the fire position.
            if (!readyFire)
            {
                return false;
            }
            return true;
        }

        public void OnTouchMove(Vector2 ptUI)
        {
            EventCenter.Trigger("rotate_battery", Me.userId, ptUI);
        }

        void DelayFire()
        {
            NetSender.DrillFire(Position.Value2PercentUI(Robot.GetRandomFirePos()), drillFishId, skillId, seatId);
        }

        public void OnTouchEnd(Vector2 ptUI)
        {
            if (alreadyFire)
                return;

            // The local event is raised at once and the server is told with seat -1 for the
            // player's own drill; robots pass their seat instead.
            EventCenter.Trigger("drill_fire", Game.seatId, ptUI, drillFishId);
            NetSender.DrillFire(Position.Value2PercentUI(ptUI), drillFishId, skillId, -1);

            TouchEngine.Remove(listener);
            alreadyFire = true;
            // The countdown Text sits on a child, so its parent object is destroyed.
            if (countdownText)
                Destroy(countdownText.transform.parent.gameObject);
        }

        void OnEventDrillFire(params object[] arr)
        {
            int seat = (int)arr[0];
            Vector2 uivector2 = (Vector2)arr[1];
            int id = (int)arr[2];

            // These events are global, so each drill reacts only to its own seat and fish id.
            if (seat != seatId || id != drillFishId)
                return;

            _FireDrill(uivector2);
            readyFire = false;

            awakeMaskGo = Fish.Asset.LoadPrefab(transform, "effect", "boss_mask_alpha", true);
        }

        void OnEventDrillHit(params object[] arr)
        {
            if (timer - deltaTime <= 0.05f)
            {
                deltaTime = timer;
                return;
            }
            deltaTime = timer;
        }

        void OnEventDrillOver(params object[] arr)
        {
            int seat = (int)arr[0];
            int id = (int)arr[1];

            if (seat != seatId || id != drillFishId)
                return;

            // Only a bullet already in flight is slowed and drained; the drain stops collision
            // checks and triggers the bullet swap at the next edge.
            if (transDrill != null)
            {
                speed = 0.85f;
                hasEnergy = false;
            }
        }

        void OnEventDrillExplode(params object[] arr)
        {
            // Argument layout: [0] seat, [3] gain read through ToString, [4] drill fish id; this
            // local seatId hides the field.
            int seatId = (int)arr[0];
            int id = (int)arr[4];

            if (seatId != this.seatId || id != drillFishId) return;

            // Get gained money for this seat
            gain = long.Parse(arr[3].ToString());

            // If mine then set up property event
            if (seatId == Game.seatId)
            {
                // The gain is registered now and released 8 s later, 1.5 s plus 6.5 s, after the
                // turntable has shown it.
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(10.0f, gain, 101);
            }


            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(1.5f),
                GAction.CallFunc(delegate()
                {
                    _TurntableEffect();
                }), GAction.DelayTime(6.5f), GAction.CallFunc(delegate ()
                {
                    if (seatId == Game.seatId)
                    {
                        EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                    }
                }),
                GAction.RemoveSelf()));
        }

        void _FireDrill(Vector2 pt)
        {
            int relativeSeat = Position.GetRelativeSeat(seatId);

            GameObject bullet = Asset.LoadPrefab(transform, "ui_fire", "drill_bullet_1", true);
            transDrill = bullet.transform;
            transDrill.localPosition = Position.GetFirePositionUI(relativeSeat);

            Vector2 seatPos = Position.GetSeatPositionUI(relativeSeat);
            Vector2 drillPos = Position.GetFirePositionUI(relativeSeat);

            // v2 is the seat's facing direction and v1 points from the fire position to the
            // target; the signed angle between them also sets the sprite rotation. Example: seat
            // (0,-500), fire (0,-400), target (100,-300) give v2 (0,100), v1 (100,100), angle -45,
            // so moveDir becomes about (0.707, 0.707).
            Vector2 v1 = pt - drillPos;
            Vector2 v2 = drillPos - seatPos;


            // 计算从v2到v1的旋转角度
            float angle = Vector2.SignedAngle(v2, v1);
            // 把v2旋转angle到v1的方向上
            Utils.Rotate(ref v2, Vector2.zero, angle * Mathf.Deg2Rad);

            // 顶部座位角度加180
            if (relativeSeat >= 3)
            {
                angle += 180;
            }

            moveDir = v2.normalized;
            transDrill.localEulerAngles = new Vector3(0, 0, angle);

            // The first segment starts at the current tick, so the bullet leaves from the fire
            // position at once.
            prevCollideTick = nextCollideTick = Utils.Tick;
            _MoveToEdgePoint();

            transDrill.gameObject.RunAction(GAction.RepeatForever(GAction.Sequence(
                GAction.CallFunc(delegate ()
                {
                    // The trail sound repeats every 1.373 s for as long as the bullet lives.
                    Audio.PlayEffect("boss_1401_trail");
                }), GAction.DelayTime(1373f / 1000))));
        }

        void _MoveToEdgePoint()
        {
            if (transDrill == null)
                return;

            Vector2 drillPos = (Vector2)transDrill.localPosition;

            prevPoint = drillPos;
            // The end point is where a ray from the bullet along moveDir meets the screen edge,
            // computed in view space and brought back to UI space.
            nextPoint = Position.View2UI(Position.GetCollisionEdgePosView(Position.UI2View(drillPos), moveDir));

            Vector2 v1 = Position.View2Design(Position.UI2View(drillPos));
            Vector2 v2 = Position.View2Design(Position.UI2View(nextPoint));

            // Duration is design-space distance over speed. Example: 700 units at 1.75 take 400
            // ticks, or about 824 after "drill_over" sets 0.85.
            float tick = Vector2.Distance(v1, v2) / speed;

            // Each segment starts at the previous planned end tick, not at the current time, so
            // late frames do not push the schedule back.
            prevCollideTick = nextCollideTick;
            nextCollideTick = nextCollideTick + (long)tick;
        }

        void _OnReachEdgePoint()
        {
            if (transDrill == null)
                return;

            // This runs once, at the first edge after energy is lost: the direction is clamped and
            // the bullet is replaced by the second one, which arms the explosion 3.5 s later.
            if (showTrail && hasEnergy == false)
            {
                showTrail = false;
                _ReviseDrillAngle();
                Destroy(transDrill.gameObject);

                GameObject bullet2 = Asset.LoadPrefab(transform, "ui_fire", "drill_bullet_2", true);
                transDrill = bullet2.transform;
                transDrill.gameObject.RunAction(GAction.Sequence(GAction.DelayTime(3.5f), GAction.CallFunc(delegate ()
                {
                    readyExplode = true;
                })));
            }

            transDrill.localPosition = nextPoint;

            // A point within 1 unit of a side edge flips the x direction and mirrors the angle;
            // the y check below handles top and bottom edges the same way, and both can apply at a
            // corner.
            if (Mathf.Abs(Mathf.Abs(nextPoint.x) - Position.halfUIWidth) < 1f)
            {
                moveDir.x = -moveDir.x;
                if (showTrail)
                {
                    float prevAngle = transDrill.localEulerAngles.z;
                    transDrill.localEulerAngles = new Vector3(0, 0, -prevAngle);
                }

                // The shake uses the new sign of the reflected direction.
                drillScreenShake(Mathf.Sign(moveDir.x), screenShakeH);
            }

            if (Mathf.Abs(Mathf.Abs(nextPoint.y) - Position.halfUIHeight) < 1f)
            {
                moveDir.y = -moveDir.y;
                if (showTrail)
                {
                    float prevAngle = transDrill.localEulerAngles.z;
                    transDrill.localEulerAngles = new Vector3(0, 0, 180 - prevAngle);
                }

                drillScreenShake(Mathf.Sign(moveDir.y), screenShakeV);
            }

            // Every edge hit leaves an explosion that is destroyed after 3 s.
            ScreenExplode(nextPoint);
        }

        void ScreenExplode(Vector2 pos)
        {
            GameObject goScreenExplode = Asset.LoadPrefab(transform, "effect", "explode_ztp", true);
            goScreenExplode.transform.localPosition = pos;
            Destroy(goScreenExplode, 3f);
        }

        void _InitTitlePanel()
        {
            titlePanel = Asset.LoadPrefab(transform, "effect", "drill_panel", true);
            if (titlePanel == null)
                return;
            Vector2 pos = Position.GetFirePositionUI(relativeSeat);
            // The panel sits 135 units from the fire position toward the screen centre: above
            // bottom seats, below top seats.
            int sign = relativeSeat > 2 ? -1 : 1;
            pos.y += sign * 135;
            titlePanel.transform.localPosition = pos;
            titlePanelAni = titlePanel.GetComponentInChildren<Animator>();
        }

        void _TurntableEffect()
        {
            if (titlePanel)
                Destroy(titlePanel);

            turntableGo = Asset.LoadPrefab(transform, "effect", "gold_drill_turntable", true);
            if (turntableGo == null)
                return;
            Vector2 pos = Position.GetFirePositionUI(relativeSeat);
            int sign = relativeSeat > 2 ? -1 : 1;
            pos.y += sign * 135;
            turntableGo.transform.localPosition = pos;

            // The first Text found under the turntable shows the gain.
            Text gainText = turntableGo.GetComponentInChildren<Text>();
            gainText.text = Utils.GetGainNumberString(gain);

            GameEffect.inst.goTurntable = turntableGo;

            // If mine then play sound, otherwise not
            if (seatId == Game.seatId)
                Audio.PlayEffect("gold_turntable");
        }

        void Update()
        {
            // Auto-fire is checked every frame, even before any bullet exists.
            CheckForceShoot();

            if (transDrill == null)
                return;

            // start track to explode
            if (readyExplode)
            {
                _CheckExplodePosition();
            }

            if (hasEnergy)
            {
                _CheckCollision();
            }

            long curTick = Utils.Tick;
            if (nextCollideTick > curTick)
            {
                // Fraction of the segment already travelled. Example: prev 1000, next 1400, now
                // 1100 gives 0.25.
                float psec = (float)(curTick - prevCollideTick) / (float)(nextCollideTick - prevCollideTick);
                Vector2 ptNew = Vector2.Lerp(prevPoint, nextPoint, psec);
                transDrill.localPosition = ptNew;
            }
            else
            {
                // Once the segment time has passed, the bullet snaps to the edge, bounces and
                // plans the next segment in the same frame.
                _OnReachEdgePoint();
                _MoveToEdgePoint();
            }

            timer += Time.deltaTime;
        }

        void CheckForceShoot()
        {
            if (seatId != Game.seatId)
                return;
            if (alreadyFire)
                return;

            shootTimer -= Time.deltaTime;

            if (shootTimer <= countdownTime)
            {
                if (!countdownText)
                {
                    GameObject go = Asset.LoadPrefab(transform, "effect", "drill_timer", true);
                    Vector2 pos = Position.GetFirePositionUI(relativeSeat);
                    go.transform.localPosition = new Vector2(pos.x, pos.y);
                    countdownText = go.GetComponentInChildren<Text>();
                }

                // The displayed value rounds up: 31.4 s shows 32.
                countdownText.text = ((int)shootTimer + 1).ToString();
            }

            if (shootTimer > 0) return;
            // Auto-fire aims at the player's last fire point and follows the same path as a touch
            // release.
            Vector2 playerLastFirePoint = Game.play.lastFirePtUI;
            EventCenter.Trigger("drill_fire", Game.seatId, playerLastFirePoint, drillFishId);
            NetSender.DrillFire(Position.Value2PercentUI(playerLastFirePoint), drillFishId, skillId, -1);

            TouchEngine.Remove(listener);
            alreadyFire = true;
            Destroy(countdownText.transform.parent.gameObject);
        }

        void OnEventPlayerLeave(params object[] arr)
        {
            // For this event the seat is in slot 1.
            int seat = (int)arr[1];

            if (seat != seatId)
                return;

            Destroy(gameObject);
        }

        private void _CheckExplodePosition()
        {
            // The explosion waits until the bullet is inside the central box on both axes.
            if (transDrill.localPosition.x < explodeBoundary.x || transDrill.localPosition.x > explodeBoundary.y)
            {
                return;
            }

            if (transDrill.localPosition.y < explodeBoundary.z || transDrill.localPosition.y > explodeBoundary.w)
            {
                return;
            }
            _drillExplodeEffect();
        }

        private void _CheckCollision()
        {
            // No hits are checked while the game is not playing.
            if (!Game.playing)
                return;

            int fishId = GameView.inst.GetFishAtPosition(transDrill.position);

            if (fishId > 0 && !collideFishes.Contains(fishId))
            {
                collideFishes.Add(fishId);

                GameObject go = Asset.LoadPrefab(transform, "effect", "explode_ztp_jinbi", true);
                go.transform.localPosition = transDrill.localPosition;
                FishView fv = GameView.inst.GetFishByFishId(fishId);
                // The hit effect grows 0.2 per fish type. Example: type 3 scales it to 1.6.
                go.transform.localScale = Vector2.one * (1 + Config.GetFish(fv.fishResId).fishType * 0.2f);
                Destroy(go, 3f);
                if (seatId == Game.seatId)
                {
                    NetSender.DrillHit(fishId, drillFishId, skillId, -1);
                }

                PlayerInfo player = Game.players.Get(seatId);
                if (RobotModel.isMyRobot(seatId))
                {
                    NetSender.DrillHit(fishId, drillFishId, skillId, seatId);
                }
            }

            // Clearing every 30 frames lets a fish the drill passes again be hit again.
            if (Time.frameCount % 30 == 0)
            {
                collideFishes.Clear();
            }
        }

        private void _drillTrailExplode()
        {
            if (Time.frameCount % 6 == 0)
            {
                GameObject go = Asset.LoadPrefab(transform, "effect", "drill_bullet_2_explode", true);
                go.transform.position = transDrill.position;
                go.transform.rotation = transDrill.rotation;
                Destroy(go, 1.5f);
            }
        }

        private void _drillExplodeEffect()
        {
            // Cleared first so the explosion happens only once.
            readyExplode = false;

            GameObject go = Asset.LoadPrefab(transform, "effect", "fish_explode_custom", true);
            Vector2 drillPos = (Vector2)transDrill.localPosition;
            // Unity defers Destroy to the end of the frame, so transDrill.position is still
            // readable below; in later frames Update stops early because transDrill compares equal
            // to null.
            Destroy(transDrill.gameObject);
            go.transform.position = transDrill.position;
            go.RunAction(
                    GAction.Sequence(GAction.CallFunc(delegate ()
                    {
                        // The screen shakes at once, fish are reported 0.5 s later, and the effect
                        // is removed 2 s after that.
                        GameEffect.inst.ScreenShake_2();
                    }), GAction.DelayTime(0.5f),
                    GAction.CallFunc(delegate ()
                    {
                        _CalcExploedFish(drillPos);
                    }), GAction.DelayTime(2f), GAction.RemoveSelf())
                );

            // The mask laid when the drill fired fades out and is destroyed after 1 s.
            if (awakeMaskGo != null)
            {
                awakeMaskGo.GetComponent<Animation>().Play("boss_awake_mask_alpha_disappare");
                GameObject.Destroy(awakeMaskGo, 1f);
            }
        }

        /// <summary>
        /// 计算爆炸范围内的鱼并发送给服务器
        /// </summary>
        /// <param name="pos"></param>
        void _CalcExploedFish(Vector2 pos)
        {
            PlayerInfo player = Game.players.Get(seatId);
            // Nothing is reported if the seat's player is gone or the drill belongs to neither
            // this client nor one of its robots.
            if (player == null)

                return;
            if (seatId != Game.seatId && !RobotModel.isMyRobot(seatId))
                return;

            List<int> fishIds = new List<int>();

            Vector2 localpos = Position.UI2View(pos);
            fishIds = GameView.inst.GetFishesInRangeEvenly(localpos, 6, 1.5f);
            Vector2 turepos = Position.Value2PercentUI(Position.View2UI(pos));
            NetSender.DrillExplode(fishIds, turepos, drillFishId, skillId, seatId);
        }

        void _InitExplodeBoundary()
        {
            Vector2 lb = Position.Percent2ValueUI(-0.2f, -0.2f);
            Vector2 rt = Position.Percent2ValueUI(0.2f, 0.2f);

            // Min and Max keep x <= y and z <= w whatever signs Percent2ValueUI gives the corners.
            explodeBoundary.x = Mathf.Min(lb.x, rt.x);
            explodeBoundary.y = Mathf.Max(lb.x, rt.x);
            explodeBoundary.z = Mathf.Min(lb.y, rt.y);
            explodeBoundary.w = Mathf.Max(lb.y, rt.y);
        }

        void _ReviseDrillAngle()
        {
            // |x| is clamped into 0.5 to 0.865, and |y| below 0.5 becomes 0.7 while |y| above
            // 0.865 becomes 0.865; the vector is not renormalized. Example: (0.98, 0.2) becomes
            // (0.865, 0.7). Mathf.Sign returns 1 for 0, so a zero component turns positive.
            float xMove = Mathf.Abs(moveDir.x);
            float yMove = Mathf.Abs(moveDir.y);

            if (xMove < 0.5f)
            {
                moveDir.x = 0.5f * Mathf.Sign(moveDir.x);
            }

            if (xMove > 0.865f)
            {
                moveDir.x = 0.865f * Mathf.Sign(moveDir.x);
            }

            if (yMove < 0.5f)
            {
                moveDir.y = 0.7f * Mathf.Sign(moveDir.y);
            }

            if (yMove > 0.865f)
            {
                moveDir.y = 0.865f * Mathf.Sign(moveDir.y);
            }
        }

        private void drillScreenShake(float sign, Vector2 delta)
        {
            Audio.PlayEffect("boss_1401_edge");
            // The root moves by -sign*delta and back in 0.06 s each, ending where it began.
            gameRoot.RunAction(GAction.Sequence(
                GAction.MoveBy(0.06f, -1 * sign * delta).Ease(EaseType.ExpoOut),
                GAction.MoveBy(0.06f, sign * delta).Ease(EaseType.ExpoOut)));
        }
    }
}
