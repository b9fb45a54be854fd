using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The fishing table of the game scene. Turns due fish waves of Game.fishManager into fish
    /// views, flies the bullets (the local player's own on a touch or auto fire, the others' from
    /// Game.bulletManager), tests bullets against the fish nodes and removes dead fish.
    /// Fish are children of this object (SceneGame turns it for seats 3 and 4); bullets are UI
    /// effects under GameEffect, in the local player's UI space.
    /// </summary>
    public class GameView : MonoBehaviour
    {
        public static GameView inst;

        /// <summary>UI units per second.</summary>
        public float bulletSpeed = 1000f;
        /// <summary>Seconds a dead fish stays for its death animation.</summary>
        public float dieTime = 3f;

        public class Bullet
        {
            public int seatId;
            public long bulletId;
            public int cannonId;
            public int lockFishId;
            public Vector2 dir;
            public GameObject go;
        }

        protected readonly Dictionary<int, FishView> fishes = new Dictionary<int, FishView>();
        private readonly List<Bullet> bullets = new List<Bullet>();

        private TouchListener listener;
        private bool touching;
        private Vector2 touchPt;
        private float fireTimer;
        private bool fireAllowed = true;

        protected virtual void Awake()
        {
            inst = this;
            // This client may host server robots at the table (they fire through this view).
            RobotModel.Inst.Init();
        }

        protected virtual void OnDestroy()
        {
            RobotModel.Inst.Release();
            if (inst == this)
                inst = null;
        }

        void OnEnable()
        {
            // The table is the bottom layer: special weapons take the touch before it.
            listener = new TouchListener();
            listener.swallow = false;
            listener.onTouchBegin += OnTouchBegin;
            listener.onTouchMove += OnTouchMove;
            listener.onTouchEnd += OnTouchEnd;
            TouchEngine.Add(listener);
            EventCenter.Listen("fire_allow", OnEventFireAllow);
        }

        void OnDisable()
        {
            TouchEngine.Remove(listener);
            EventCenter.Ignore("fire_allow", OnEventFireAllow);
        }

        protected virtual void Update()
        {
            if (!Game.playing || Game.play == null)
                return;

            if (Game.fishManager != null)
            {
                double elapse = Utils.GetServerTimeElapse(Game.play.frozenBgnTime);
                FishWave wave;
                while ((wave = Game.fishManager.Fetch(elapse)) != null)
                {
                    CreateFish(wave.fishResId, wave.fishId, wave.enterTime, wave.frozenTime, wave.pathId, wave.isLastWave);
                }
            }

            if (Game.bulletManager != null)
            {
                BulletManager.Shot shot;
                while ((shot = Game.bulletManager.Fetch()) != null)
                {
                    // The local player's shots are already flying; robots hosted here are shown
                    // from the broadcast like any other seat.
                    if (shot.seatId != Game.seatId)
                        AddBullet(shot.seatId, shot.bulletId, shot.cannonId, shot.lockFishId, shot.targetUI);
                }
            }

            UpdateFire();
            UpdateBullets(Time.deltaTime);
        }

        // ---------------------------------------------------------------- fish

        protected FishView CreateFish(int fishResId, int fishId, double enterTime, double frozenTime, int pathId, bool isLastWave)
        {
            FishView fish = Asset.LoadPrefab<FishView>(transform, "fish", "fish_" + fishResId);
            if (fish == null)
                return null;
            fish.Init(fishResId, fishId, enterTime, frozenTime, pathId);
            fishes[fishId] = fish;
            if (Game.play != null && Game.play.isSkillFrozen)
                fish.Freeze();
            EventCenter.Trigger("fish_new", fishId, fishResId, isLastWave);
            return fish;
        }

        /// <summary>
        /// Removes a fish: its view plays the death of the reason (FishView.Fish), then it is
        /// destroyed, at once on a timeout; a fish that an effect has taken over (the hammer's
        /// crab, the palm's boss) goes with that effect. "fish_die" carries fish id, resource id,
        /// reason, seat.
        /// </summary>
        public void FishDie(int fishId, int reason, long seatId, List<MsgCommonItem> items = null, float dirx = 0f, float diry = 0f)
        {
            FishView fish;
            if (!fishes.TryGetValue(fishId, out fish))
                return;
            fishes.Remove(fishId);
            if (fish == null)
                return;

            fish.Die(reason, (int)seatId, items);
            EventCenter.Trigger("fish_die", fishId, fish.fishResId, reason, (int)seatId);
            if (reason == FishView.Fish.FISH_DIE_REASON_TIMEOUT)
                Destroy(fish.gameObject);
            else if (fish.transform.parent == transform)
                Destroy(fish.gameObject, dieTime);
        }

        public FishView GetFishByFishId(int fishId)
        {
            FishView fish;
            fishes.TryGetValue(fishId, out fish);
            return fish;
        }

        /// <summary>
        /// The fish's position in UI space; zero when it is not on the table.
        /// </summary>
        public Vector2 GetFishPosUI(int fishId)
        {
            FishView fish = GetFishByFishId(fishId);
            if (fish == null)
                return Vector2.zero;
            return Position.View2UI(fish.transform.position);
        }

        /// <summary>
        /// The id of the first fish whose hit nodes contain the view-space point, or 0.
        /// </summary>
        public int GetFishAtPosition(Vector2 posView)
        {
            foreach (var pair in fishes)
            {
                if (HitFish(pair.Value, posView))
                    return pair.Key;
            }
            return 0;
        }

        /// <summary>
        /// Fish found at the points of a grid with the given spacing inside a circle of the given
        /// radius (view space), each id once.
        /// </summary>
        public List<int> GetFishesInRangeEvenly(Vector2 center, float range, float step)
        {
            List<int> ids = new List<int>();
            if (step <= 0)
                step = range;
            for (float x = -range; x <= range; x += step)
            {
                for (float y = -range; y <= range; y += step)
                {
                    if (x * x + y * y > range * range)
                        continue;
                    Vector2 p = center + new Vector2(x, y);
                    foreach (var pair in fishes)
                    {
                        if (!ids.Contains(pair.Key) && HitFish(pair.Value, p))
                            ids.Add(pair.Key);
                    }
                }
            }
            return ids;
        }

        private static bool HitFish(FishView fish, Vector2 posView)
        {
            if (fish == null || fish.nodes == null)
                return false;
            for (int i = 0; i < fish.nodes.Length; i++)
            {
                if (fish.nodes[i] != null && fish.nodes[i].Contains(posView))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// After a time resync the fish are rebuilt from Game.fishManager, which the caller has
        /// just refilled: the current views go without a death.
        /// </summary>
        public void SyncFish(MsgFishSync msg)
        {
            foreach (var fish in fishes.Values)
            {
                if (fish != null)
                    Destroy(fish.gameObject);
            }
            fishes.Clear();
        }

        public void Freeze()
        {
            foreach (var fish in fishes.Values)
            {
                if (fish == null)
                    continue;
                fish.frozenTime = Game.play != null ? Game.play.frozenBgnTime : 0;
                fish.Freeze();
            }
        }

        /// <summary>
        /// Fish swim on from where they stopped: their enter time moves by the freeze length.
        /// </summary>
        public void Unfreeze(double frozenBgnTime, double frozenEndTime)
        {
            double delta = frozenEndTime - frozenBgnTime;
            foreach (var fish in fishes.Values)
            {
                if (fish == null)
                    continue;
                fish.frozenTime = 0;
                fish.enterTime += delta;
                fish.Unfreeze();
            }
        }

        // ---------------------------------------------------------------- firing

        /// <summary>
        /// While the lock or fury skill is on, a touch on a fish makes it the seat's target.
        /// </summary>
        bool OnTouchBegin(Vector2 ptUI)
        {
            if (!Game.playing)
                return false;
            touching = true;
            touchPt = ptUI;
            Play play = Game.play;
            PlayerInfo me = Game.players != null ? Game.players.me : null;
            if (play != null && me != null && (play.isSkillLock || play.isSkillFury))
            {
                int fishId = GetFishAtPosition(Position.UI2View(ptUI));
                if (fishId > 0 && fishId != me.lockFishId)
                    NetSender.LockFish(fishId, !play.isSkillLock);
            }
            return true;
        }

        void OnTouchMove(Vector2 ptUI)
        {
            touchPt = ptUI;
            EventCenter.Trigger("rotate_battery", Me.userId, ptUI);
        }

        void OnTouchEnd(Vector2 ptUI)
        {
            touching = false;
        }

        void OnEventFireAllow(object[] arr)
        {
            if ((int)arr[0] == Game.seatId)
                fireAllowed = (bool)arr[1];
        }

        /// <summary>
        /// Holding a touch or auto fire shoots at the weapon's interval; laser and drill take the
        /// place of the cannon while they are up.
        /// </summary>
        void UpdateFire()
        {
            fireTimer += Time.deltaTime;
            Play play = Game.play;
            if (!fireAllowed || play.isSkillLaser || play.isSkillDrill || Game.players == null)
                return;
            if (!touching && !play.isSkillAuto)
                return;

            PlayerInfo me = Game.players.me;
            if (me == null || fireTimer < me.curWeapon.interval)
                return;
            fireTimer = 0;

            Vector2 target = touching ? touchPt : play.lastFirePtUI;
            if (me.lockFishId > 0 && fishes.ContainsKey(me.lockFishId))
                target = GetFishPosUI(me.lockFishId);
            Fire(me, target);
        }

        /// <summary>
        /// The local player's shot: it flies at once; the server's fire_response then takes the
        /// gold or refuses the bullet (BulletDie).
        /// </summary>
        void Fire(PlayerInfo me, Vector2 targetUI)
        {
            if (me.gold < me.curWeapon.costGold)
                return;

            Game.fireCount++;
            long bulletId = Game.fireCount;
            Game.play.lastFirePtUI = targetUI;
            Game.isFirstBullet = false;
            EventCenter.Trigger("rotate_battery", Me.userId, targetUI);
            AddBullet(Game.seatId, bulletId, me.cannonId, me.lockFishId, targetUI);
            SendFire(bulletId, targetUI, me.lockFishId);
        }

        protected virtual void SendFire(long bulletId, Vector2 targetUI, int lockFishId)
        {
            NetSender.Fire(bulletId, Position.Value2PercentUI(targetUI), lockFishId, Game.seatId);
        }

        // ---------------------------------------------------------------- bullets

        void AddBullet(int seatId, long bulletId, int cannonId, int lockFishId, Vector2 targetUI)
        {
            Transform layer = GameEffect.inst != null ? GameEffect.inst.transform : UI.view;
            GameObject go = Asset.LoadPrefab(layer, "ui_fire", "bullet_" + cannonId, false);
            if (go == null)
                return;
            Vector2 from = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            Vector2 dir = targetUI - from;
            if (dir.sqrMagnitude < 0.01f)
                dir = Position.GetRelativeSeat(seatId) <= 2 ? Vector2.up : Vector2.down;
            go.transform.localPosition = from;
            bullets.Add(new Bullet
            {
                seatId = seatId,
                bulletId = bulletId,
                cannonId = cannonId,
                lockFishId = lockFishId,
                dir = dir.normalized,
                go = go,
            });
        }

        /// <summary>
        /// Removes a seat's bullet, or all its bullets when bulletId is 0.
        /// </summary>
        public void BulletDie(int seatId, long bulletId)
        {
            for (int i = bullets.Count - 1; i >= 0; i--)
            {
                Bullet b = bullets[i];
                if (b.seatId == seatId && (bulletId == 0 || b.bulletId == bulletId))
                {
                    if (b.go != null)
                        Destroy(b.go);
                    bullets.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Bullets fly straight and bounce off the screen edges; a locked bullet steers to its
        /// fish and passes over the others. A bullet that meets a fish opens its net there.
        /// </summary>
        void UpdateBullets(float dt)
        {
            for (int i = bullets.Count - 1; i >= 0; i--)
            {
                Bullet b = bullets[i];
                if (b.go == null)
                {
                    bullets.RemoveAt(i);
                    continue;
                }

                Vector2 pos = b.go.transform.localPosition;
                if (b.lockFishId > 0)
                {
                    if (fishes.ContainsKey(b.lockFishId))
                    {
                        Vector2 to = GetFishPosUI(b.lockFishId) - pos;
                        if (to.sqrMagnitude > 0.01f)
                            b.dir = to.normalized;
                    }
                    else
                    {
                        b.lockFishId = 0;
                    }
                }

                pos += b.dir * bulletSpeed * dt;
                if (Mathf.Abs(pos.x) > Position.halfUIWidth)
                {
                    pos.x = Mathf.Sign(pos.x) * Position.halfUIWidth;
                    b.dir.x = -b.dir.x;
                }
                if (Mathf.Abs(pos.y) > Position.halfUIHeight)
                {
                    pos.y = Mathf.Sign(pos.y) * Position.halfUIHeight;
                    b.dir.y = -b.dir.y;
                }
                b.go.transform.localPosition = pos;
                b.go.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(b.dir.y, b.dir.x) * Mathf.Rad2Deg - 90);

                int fishId = b.lockFishId > 0
                    ? (HitFish(GetFishByFishId(b.lockFishId), Position.UI2View(pos)) ? b.lockFishId : 0)
                    : GetFishAtPosition(Position.UI2View(pos));
                if (fishId > 0)
                {
                    HitBullet(b, fishId, pos);
                    bullets.RemoveAt(i);
                }
            }
        }

        void HitBullet(Bullet b, int fishId, Vector2 pos)
        {
            FishView fish = GetFishByFishId(fishId);
            if (fish != null)
                fish.OnBulletHit();
            GameObject net = Asset.LoadPrefab(b.go.transform.parent, "ui_fire", "net_" + b.cannonId, false);
            if (net != null)
            {
                net.transform.localPosition = pos;
                Destroy(net, 1f);
            }
            Destroy(b.go);
            SendCatch(b, fishId);
        }

        /// <summary>
        /// The owner (or the host of a robot seat) asks the server whether the bullet caught the
        /// fish; the reply is catch_success or catch_failed.
        /// </summary>
        protected virtual void SendCatch(Bullet b, int fishId)
        {
            if (b.seatId == Game.seatId || RobotModel.isMyRobot(b.seatId))
                NetSender.Catch(b.bulletId, fishId, b.dir, b.seatId);
        }
    }
}
