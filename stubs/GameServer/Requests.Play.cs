// Part of the game server stand-in (not the real server): rooms and tables: seating, fish groups,
// firing and catching, the gun multiple, the table skills, the special fish skills, room lottery,
// mini game and chat.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Requests
    {
        void AddPlay()
        {
            On("game/quick_start", QuickStart);
            On("table_call/leave", (s, p) => LeaveTable(s.User, true));
            On("table_call/table_chat", Chat);
            On("table_call/fire", Fire);
            On("table_call/catch", Catch);
            On("table_call/gchg", ChangeMultiple);
            On("table_call/gup", WeaponUpgrade);
            foreach (string skill in Catalog.Skills.Keys) On("table_call/" + skill, (s, p) => UseSkill(s, p, skill));
            On("table_call/focus_fish", (s, p) => LockFish(s, p, "focus_fish"));
            On("table_call/storm_fish", (s, p) => LockFish(s, p, "storm_fish"));
            On("table_call/laser_shot", LaserShot);
            On("table_call/nbomb_shot", (s, p) => BombShot(s, p, Catalog.Bomb, "nbomb"));
            On("table_call/supper_nbomb_shot", (s, p) => BombShot(s, p, Catalog.SuperBomb, "supper_nbomb"));
            On("table_call/lottery_task", (s, p) => LotteryTask(s));
            On("table_call/mini_game_start", (s, p) => MiniGameStart(s));
            On("table_call/miniGame_draw", MiniGameDraw);
            On("table_call/drill_fire", DrillFire);
            On("table_call/drill_hit", DrillHit);
            On("table_call/drill_explode", (s, p) => Explode(s, p, "drill", "drill_explode"));
            On("table_call/drammer_fire", (s, p) => Explode(s, p, "hammer", "drammer_fire"));
            On("table_call/rulaishenzhang_fire", (s, p) => Explode(s, p, "palm", "rulaishenzhang_fire"));
            On("table_call/boss_explode", (s, p) => Explode(s, p, "boss", "round_catch_gain"));
            On("table_call/phoenix_explode", (s, p) => Explode(s, p, "phoenix", "fire_phoenix_dead"));
        }

        Table TableOf(User u) => u.TableId != 0 && state.Tables.TryGetValue(u.TableId, out Table t) ? t : null;

        void Broadcast(Table t, string cmd, string action, JObject body, User except = null)
        {
            foreach (User u in t.Players.Where(u => u != except)) Push(u, cmd, action, body);
        }

        /// <summary>The table's time goes on: a freeze that is due ends (freeze_release), lock and
        /// fury skills that are due end (focus_release, storm_release), so do the specials' timed
        /// steps (SpecialDue) and the robots' weapons (RobotWeapons), and the groups due come in; an
        /// arena's matches go on (ArenaDue); every Catalog.FishSyncInterval the table's clock and
        /// groups go out (game_fish_sync).</summary>
        void AdvanceTable(Table t)
        {
            double now = state.Clock();
            User first = t.Players.FirstOrDefault();
            if (t.FrozenAt > 0 && t.FreezeEnd <= now)
            {
                t.Unfreeze(now);
                if (first != null) Broadcast(t, "freeze_release", null, Body(first, new { releaseTime = now }));
            }
            foreach (User u in t.Players)
            {
                if (u.FocusEnd > 0 && u.FocusEnd <= now)
                {
                    u.FocusEnd = 0;
                    Broadcast(t, "focus_release", null, Body(u, new { seatId = u.SeatId }));
                }
                if (u.StormEnd > 0 && u.StormEnd <= now)
                {
                    u.StormEnd = 0;
                    Broadcast(t, "storm_release", null, Body(u, new { seatId = u.SeatId }));
                }
            }
            foreach (var kv in t.Specials.Where(kv => kv.Value.NextAt > 0 && kv.Value.NextAt <= now).ToList())
                SpecialDue(t, kv.Key, kv.Value, now);
            RobotWeapons(t, now);
            var added = t.Advance(now);
            if (added.Count > 0 && first != null) AddGroups(t, first, added);
            RoomEvents(t, now);
            ArenaDue(t, now);
            if (first == null || now < t.SyncAt) return;
            t.SyncAt = now + Catalog.FishSyncInterval;
            Broadcast(t, "game", "fish_sync", Body(first, new { nowServerTime = now, frozenTime = t.FrozenAt, groups = GroupList(t) }));
        }

        /// <summary>The table's groups as table_info and game_fish_sync carry them: track, first
        /// fish id, enter time, the fish of it that died.</summary>
        static object GroupList(Table t) => t.Groups.Select(g => new { grpId = g.GrpId, fishesStartId = g.StartId, enT = g.EnT, died = g.Died });

        /// <summary>A special's timed step: the drill's time ends (drill_over; it then explodes
        /// where the client reports), or a fish bomb bursts (sbomb_burst: loc counts the bursts,
        /// the fish it blew up with their gains; the last burst uses it up).</summary>
        void SpecialDue(Table t, int fishId, Table.Special sp, double now)
        {
            User u = t.Seats[sp.SeatId - 1];
            if (sp.Kind.Special == "drill")
            {
                sp.NextAt = 0;
                Broadcast(t, "drill_over", null, Body(u, new { seatId = sp.SeatId, drillFishId = fishId }));
                return;
            }
            int cards = u.MiniGameCards;
            var items = BlowUp(u, t, Catalog.SbombFish, sp.Bet);
            Broadcast(t, "sbomb_burst", null, Body(u, new { seatId = sp.SeatId, weaponId = sp.WeaponId, loc = sp.Round, gain = items.Values.Sum(), items }));
            if (u.MiniGameCards != cards) CardInfo(u);
            sp.NextAt = ++sp.Round < sp.Kind.Rounds ? now + Catalog.SbombInterval : 0;
            if (sp.NextAt == 0) t.Specials.Remove(fishId);
            Flush(u);
        }

        void AddGroups(Table t, User actor, IEnumerable<Table.Group> added)
        {
            var groups = added.Select(g => new { grpId = g.GrpId, enT = g.EnT, fStartId = g.StartId });
            Broadcast(t, "add_group", null, Body(actor, new { groups }));
        }

        object PlayerInfo(User u)
        {
            bool arena = TableOf(u)?.Room.Type != null;
            return new
            {
                uid = u.UserId, sid = u.SeatId, nm = u.Name, purl = u.Purl, sex = u.Sex, uLv = u.Level, vipLv = u.Vip, charm = 0,
                chip = u.Gold, dmd = u.Diamond, gLv = u.WeaponId, gLvNow = u.CurWeaponId, crgId = u.GunCrgId, crgLevel = u.GunCrgLevel,
                leftBullet = arena ? u.ArenaBullets : -1, score = arena ? u.ArenaScore : -1, dailyTask = new int[0],
                dressWing = u.DressWing, wingInfo = new { }, rareGunDict = u.RareGuns,
            };
        }

        /// <summary>A table's room id in its long form, as table_info carries it: the room id and
        /// four digits of the table (280020001 for table 1 of room 28002).</summary>
        static long LongRoomId(Table t) => t.Room.RoomId * 10000L + t.TableId % 10000;

        static int EntryReason(User u, Room room) =>
            room == null ? 1 : u.Gold < room.MinGold ? 2 : u.WeaponId < room.MinWeapon ? 3 : 0;

        /// <summary>quick_start {roomId}: reason 1 no such room, 2 gold under the room's minimum,
        /// 3 weapon under the room's lowest; else seated. Room 0: the first room the
        /// player can enter.</summary>
        void QuickStart(Session s, JObject p)
        {
            User u = s.User;
            int roomId = (int?)p["roomId"] ?? 0;
            Room room = roomId == 0 ? state.Rooms.FirstOrDefault(r => EntryReason(u, r) == 0) : state.FindRoom(roomId);
            int reason = EntryReason(u, room);
            if (reason != 0) Reply(s, "quick_start", null, new { reason, roomId = room?.RoomId ?? 0 });
            else Sit(s, room);
        }

        /// <summary>Seats the player at a table of the room with a free seat (a new table when
        /// none): quick_start, table_info and miniGame_info to it, sit to the others. The gun
        /// starts at the best unlocked weapon; an arena gives its bullets. A player without the
        /// room's lowest bet is bankrupt there (CheckBankrupt).</summary>
        void Sit(Session s, Room room)
        {
            User u = s.User;
            LeaveTable(u, false);
            Table t = state.Tables.Values.FirstOrDefault(x => x.Room == room && x.FreeSeat() > 0);
            if (t == null)
            {
                t = new Table(room, state.NextTableId++, state.Clock(), state.Seed);
                state.Tables[t.TableId] = t;
                foreach (string g in state.FirstGroups.Where(Catalog.Groups.ContainsKey)) t.Next.Enqueue(g);
                t.Advance(state.Clock());
            }
            else AdvanceTable(t);
            u.SeatId = t.FreeSeat();
            t.Seats[u.SeatId - 1] = u;
            u.RoomId = room.RoomId;
            u.TableId = t.TableId;
            u.Bullets.Clear();
            u.CurWeaponId = u.WeaponId;
            u.FocusEnd = u.StormEnd = 0;
            u.Bomb = 0;
            u.ArenaScore = 0;
            u.ArenaBullets = room.Type != null ? state.ArenaBullets : 0;
            u.Match = room.Type != null ? new Match { Day = state.Today, TaskAt = state.Clock() + Catalog.ArenaTaskReady } : null;
            u.Bankrupt = false;
            Reply(s, "quick_start", null, new { reason = 0, roomId = room.RoomId, tableId = t.TableId, seatId = u.SeatId });
            Reply(s, "table_info", null, new
            {
                roomId = LongRoomId(t), tableId = t.TableId, seatId = u.SeatId, minGunLevel = room.MinWeapon,
                isNewbiePlayer = u.Exp == 0, fireCount = u.FireCount, nowServerTime = state.Clock(), tStartTime = t.StartTime,
                frozenTime = t.FrozenAt, lotteryFishNum = u.LotteryFish, lotteryPool = u.LotteryPool,
                groups = GroupList(t),
                players = t.Players.Select(PlayerInfo),
            });
            CardInfo(u);
            EventInfo(u, t);
            Broadcast(t, "sit", null, Body(u, new { player = PlayerInfo(u) }), u);
            MysticalUpdate(u, t, true);
            if (t.Players.Count() == 1) SeatRobots(t, u);
            CheckBankrupt(s, t);
        }

        /// <summary>Leaves the table: bullets in flight are refunded, a nuke taken up and not thrown
        /// comes back (skill_return), the seat's specials are gone, the others hear "leave"; the
        /// leaver (when it asked) gets it with isForce so it goes back to the lobby. Its robots
        /// leave with it.</summary>
        void LeaveTable(User u, bool reply)
        {
            Table t = TableOf(u);
            if (t == null) return;
            u.Gold += u.Bullets.Values.Sum();
            u.Bullets.Clear();
            if (u.Bomb != 0)
            {
                Add(u, "item:" + u.Bomb, 1);
                Push(u, "skill_return", null, Body(u, new { item = new { name = "item:" + u.Bomb, count = 1 } }));
                u.Bomb = 0;
            }
            foreach (int fishId in t.Specials.Where(kv => kv.Value.SeatId == u.SeatId).Select(kv => kv.Key).ToList())
                t.Specials.Remove(fishId);
            t.Seats[u.SeatId - 1] = null;
            Broadcast(t, "leave", null, Body(u, new { seatId = u.SeatId, isForce = false }));
            if (reply) Push(u, "leave", null, Body(u, new { seatId = u.SeatId, isForce = true }));
            foreach (User r in t.Players.Where(x => x.RobotHost == u.UserId).ToList()) LeaveTable(r, false);
            if (!t.Players.Any()) state.Tables.Remove(t.TableId);
            u.RoomId = 0;
            u.TableId = 0;
            u.SeatId = 0;
        }

        void Chat(Session s, JObject p)
        {
            if (TableOf(s.User) is Table t)
                Broadcast(t, "table_chat", null, Body(s.User, new { seatId = s.User.SeatId, isFace = (int?)p["isFace"] ?? 0, msg = (string)p["msg"] ?? "" }));
        }

        // ---- firing and catching ----

        /// <summary>table_call/fire {bulletId, x, y}: takes the gun multiple in gold for the bullet
        /// (reason 1: gold short, 2: bullet id in use, 3: not at a table, 4: too many bullets in
        /// flight, 5: no arena bullets left); fire_response to the shooter, fire_broadcast to the
        /// table, the bet into the shooter's mystical eggs (MysticalUpdate); then a player left
        /// under the room's lowest bet is bankrupt (CheckBankrupt). A
        /// robot's shot (robot_seatId, Actor) is its own, with no fire_response.</summary>
        void Fire(Session s, JObject p)
        {
            User u = Actor(s.User, p);
            Table t = TableOf(u);
            int bulletId = (int?)p["bulletId"] ?? 0;
            int bet = Catalog.WeaponMultiple(u.CurWeaponId);
            bool arena = t?.Room.Type != null;
            int reason = t == null ? 3 : u.Bullets.ContainsKey(bulletId) ? 2 : u.Bullets.Count >= 50 ? 4 : u.Gold < bet ? 1
                : arena && u.ArenaBullets == 0 ? 5 : 0;
            if (reason == 0)
            {
                if (arena) u.ArenaBullets--;
                u.Gold -= bet;
                u.Bullets[bulletId] = bet;
                u.FireCount++;
                GainExp(u, t, bet);
            }
            if (u == s.User) Reply(s, "fire_response", null, new { reason, bulletId, weaponId = u.CurWeaponId, gold = reason == 0 ? bet : 0, totalGold = u.Gold });
            if (reason == 0)
            {
                Broadcast(t, "fire_broadcast", null, Body(u, new { seatId = u.SeatId, bulletId, x = (float?)p["x"] ?? 0, y = (float?)p["y"] ?? 0, gold = u.Gold }));
                MysticalUpdate(u, t, false, bet);
            }
            if (t != null) CheckBankrupt(s, t);
        }

        static long ExpToLevel(int level) => 1000L * level * level;

        void GainExp(User u, Table t, long exp)
        {
            u.Exp += exp;
            while (u.Exp >= ExpToLevel(u.Level))
            {
                u.Level++;
                long chip = 1000L * u.Level;
                Add(u, "user:chip", chip);
                Broadcast(t, "lvup", null, Body(u, new { uLv = u.Level, gain = new { chip, dmd = 0 } }));
            }
        }

        /// <summary>table_call/catch {bulletId, fishId, dirx, diry}: the bullet takes its gun
        /// multiple from the fish's hit points; at 0 the fish dies and pays its multiple × that
        /// bet (catch_success, or catch_boss for a boss, to the table; a special fish first gives
        /// its skill: drill_get, drammer_get, sbomb_get, dragonplate_get, or rulaishenzhang_get,
        /// whose catch_success waits for the palm's answer as the palm's action needs the fish),
        /// with the drops (Drops, and the kind's Drop item) and the catcher's room lottery count
        /// and pool. catch_boss counts the rounds as the client plays them (rounds + 1, each a
        /// boss_explode), with the round limit less one (max_rounds: the finale when reached).
        /// catch_failed to the shooter: reason 1 the fish lives, 2 unknown bullet, 3 no such fish.
        /// A robot's bullet (robot_seatId) is the robot's.</summary>
        void Catch(Session s, JObject p)
        {
            User u = Actor(s.User, p);
            Table t = TableOf(u);
            int bulletId = (int?)p["bulletId"] ?? 0, fishId = (int?)p["fishId"] ?? 0;
            Table.Fish fish = t?.Alive(fishId, state.Clock());
            int bet = 0;
            int reason = t == null || !u.Bullets.TryGetValue(bulletId, out bet) ? 2 : fish == null ? 3 : 0;
            if (reason == 2)
            {
                Reply(s, "catch_failed", null, new { reason, fishId, bulletId });
                return;
            }
            u.Bullets.Remove(bulletId);
            if (reason == 0 && NianHit(u, t, fish, bet)) return;
            if (reason == 0 && (fish.Hp -= bet) > 0) reason = 1;
            if (reason != 0)
            {
                if (reason == 1) EventHit(u, t, fish, bet);
                Reply(s, "catch_failed", null, new { reason, fishId, bulletId });
                return;
            }
            long gain = KillFish(u, t, fish, bet);
            gain += EventCatch(u, t, fish, bet);
            FishKind kind = fish.Kind;
            var items = Drops(u, t, kind, gain);
            if (kind.Drop != 0)
            {
                Add(u, "item:" + kind.Drop, 1);
                items.Add(new { itemId = kind.Drop - 10000, itemCount = 1L });
            }
            Table.Special sp = null;
            if (kind.Special != "" && kind.Special != "plate" && (kind.Special != "boss" || kind.Rounds > 0))
                t.Specials[fish.Id] = sp = new Table.Special { Kind = kind, SeatId = u.SeatId, Bet = bet, WeaponId = u.CurWeaponId };
            JObject success = Body(u, new
            {
                seatId = u.SeatId, bulletId, fishId, weaponId = u.CurWeaponId, items,
                dirx = (float?)p["dirx"] ?? 0, diry = (float?)p["diry"] ?? 0, boxId = 0,
                lotteryFishNum = u.LotteryFish, lotteryPool = u.LotteryPool,
            });
            switch (kind.Special)
            {
                case "drill": Broadcast(t, "drill_get", null, Body(u, new { seatId = u.SeatId, fishId })); break;
                case "hammer": Broadcast(t, "drammer_get", null, Body(u, new { seatId = u.SeatId, fishId })); break;
                case "sbomb":
                    sp.NextAt = state.Clock() + Catalog.SbombInterval;
                    Broadcast(t, "sbomb_get", null, Body(u, new { seatId = u.SeatId, fishId, burstTimes = kind.Rounds }));
                    break;
                case "plate": DragonPlate(u, t, fish, bet); break;
                case "palm":
                    sp.Catch = success;
                    Broadcast(t, "rulaishenzhang_get", null, Body(u, new { seatId = u.SeatId, fishId, rounds = kind.Rounds, chip = gain }));
                    return;
                case "boss":
                case "phoenix":
                    Broadcast(t, "catch_boss", null, Body(u, new
                    {
                        seatId = u.SeatId, fId = fishId, weaponId = u.CurWeaponId, gain, items, rounds = Math.Max(0, kind.Rounds - 1),
                        awake_round = kind.Rounds, max_rounds = Math.Max(0, Math.Max(kind.Rounds, kind.MaxRounds) - 1), isCarrierBall = false, boxId = 0,
                    }));
                    BossCaught(u, kind, gain);
                    return;
            }
            Broadcast(t, "catch_success", null, success);
        }

        /// <summary>dragonplate_get {scores, index, gain}: a caught 1410's plate: its ring multiples
        /// and grand prize (Catalog.PlateScores), the slot it stops at (rolled) and that multiple
        /// of the catch's bet, paid with the catch.</summary>
        void DragonPlate(User u, Table t, Table.Fish fish, int bet)
        {
            int index = t.Roll(-fish.Id, Catalog.PlateScores.Length);
            long gain = (long)Catalog.PlateScores[index] * bet;
            u.Gold += gain;
            Broadcast(t, "dragonplate_get", null, Body(u, new { seatId = u.SeatId, fishId = fish.Id, scores = Catalog.PlateScores, index, gain }));
        }

        /// <summary>A boss caught: the LED to every player online (led_killboss: name, fish, gain)
        /// and, to a player who has not rated the game yet, the rating's cue (game_pop_tu_cao).</summary>
        void BossCaught(User u, FishKind kind, long gain)
        {
            var led = new JObject
            {
                ["scope"] = "hall28",
                ["params"] = new JObject { ["name"] = u.Name, ["fishId"] = kind.Id, ["gain"] = new JObject { ["chip"] = gain.ToString() } },
            };
            foreach (User other in state.Online.Values.Select(s => s.User))
                Push(other, "led", "killboss", Body(u, led));
            RatingCue(u, 1);
        }

        /// <summary>game_pop_tu_cao {source}: where a player who has not rated the game yet may be
        /// asked to (Rating.Source: 1 a boss, 4 the lottery).</summary>
        void RatingCue(User u, int source)
        {
            if (!u.RatingRewarded) Push(u, "game", "pop_tu_cao", Body(u, new { source }));
        }

        /// <summary>A fish dies by the player: pays multiple × bet and counts the catch for the
        /// quests, achievements, room lottery, mini-game cards, arena score, pearls, hunt-shark damage and themes.</summary>
        long KillFish(User u, Table t, Table.Fish fish, int bet)
        {
            t.Kill(fish);
            long gain = (long)fish.Kind.Multiple * bet;
            u.Gold += gain;
            Quest(u, "1", (int)Math.Min(gain, int.MaxValue));
            Quest(u, "2", 1);
            CountCatch(u);
            if (fish.Kind.Multiple >= 10) { u.LotteryFish++; u.LotteryPool += gain / 10; }
            if (fish.Kind.Multiple >= Catalog.CardFishMultiple) u.MiniGameCards++;
            if (t.Room.Type != null) u.ArenaScore += fish.Kind.Multiple;
            CnyRollDay(u);
            u.CnyDamage += gain;
            u.CnyDayDamage += gain;
            u.Bump("theme_catch");
            PearlDrop(u, fish);
            return gain;
        }

        /// <summary>What a catch drops, as the client's drop kinds: 1 the gold, 4 a mini-game card,
        /// and in an arena 5 the score and 7 the bullets left.</summary>
        static List<object> Drops(User u, Table t, FishKind kind, long gain)
        {
            var items = new List<object> { new { itemId = 1, itemCount = gain } };
            if (kind.Multiple >= Catalog.CardFishMultiple) items.Add(new { itemId = 4, itemCount = 1L });
            if (t.Room.Type != null)
            {
                items.Add(new { itemId = 5, itemCount = (long)u.ArenaScore });
                items.Add(new { itemId = 7, itemCount = (long)u.ArenaBullets });
            }
            return items;
        }

        /// <summary>miniGame_info {cardNum}: the mini-game cards the player holds.</summary>
        void CardInfo(User u) => Push(u, "miniGame_info", null, Body(u, new { cardNum = u.MiniGameCards }));

        // ---- gun multiple ----

        /// <summary>table_call/gchg {gLv}: fires with that weapon from now, gchg to the table
        /// (reason 1, to the player only: not at a table, or the weapon is under the table's lowest
        /// or above the best unlocked).</summary>
        void ChangeMultiple(Session s, JObject p)
        {
            User u = s.User;
            Table t = TableOf(u);
            int gLv = (int?)p["gLv"] ?? 0;
            int reason = t == null || gLv > u.WeaponId || gLv < t.Room.MinWeapon ? 1 : 0;
            if (reason == 0) u.CurWeaponId = gLv;
            JObject body = Body(u, new { seatId = u.SeatId, gLv = reason == 0 ? gLv : u.CurWeaponId, reason });
            if (reason == 0) Broadcast(t, "gchg", null, body);
            else s.Send("gchg", null, body);
        }

        /// <summary>table_call/gup: unlocks the weapon after the best one for its diamonds and pays
        /// its chip (Catalog.WeaponUnlock); gup to the table (reason 1, to the player only: not at
        /// a table or nothing to unlock, 2: diamonds short). Reaching Catalog.CannonWeapon gives
        /// cannon 2, which the client then selects.</summary>
        void WeaponUpgrade(Session s, JObject p)
        {
            User u = s.User;
            Table t = TableOf(u);
            var unlock = Catalog.WeaponUnlock(u.WeaponId);
            int reason = t == null || unlock == null ? 1 : u.Diamond < unlock.Value.diamond ? 2 : 0;
            if (reason != 0)
            {
                var none = new { chip = 0, dmd = 0 };
                Reply(s, "gup", null, new { seatId = u.SeatId, reason, gLv = u.WeaponId, consume = none, gain = none });
                return;
            }
            var (next, diamond, chip) = unlock.Value;
            Add(u, "user:diamond", -diamond);
            Add(u, "user:chip", chip);
            u.WeaponId = u.CurWeaponId = next;
            if (next == Catalog.CannonWeapon && !u.Cannons.ContainsKey(2)) u.Cannons[2] = 1;
            Changed(u, "gdata");
            Broadcast(t, "gup", null, Body(u, new { seatId = u.SeatId, reason, gLv = next, consume = new { chip = 0L, dmd = (long)diamond }, gain = new { chip, dmd = 0L } }));
        }

        // ---- table skills ----

        /// <summary>The table skills (Catalog.Skills): the bag item is used, else its diamond price
        /// (useDmd). The reply of the request's name goes to the table {seatId, reason, useDmd, str}
        /// (reason 1: not at a table, 2: diamonds short; these to the player only). Lock and fury
        /// last their time (focus_release, storm_release); the freeze stops the table's fish
        /// (frozenTime, then freeze_release); the magic lamp brings in its group; a nuke waits for
        /// its shot. A hosted robot's (robot_seatId) is the robot's.</summary>
        void UseSkill(Session s, JObject p, string skill)
        {
            User u = Actor(s.User, p);
            Table t = TableOf(u);
            var (item, seconds) = Catalog.Skills[skill];
            int price = Catalog.ItemPrices[item];
            bool useDmd = u.ItemCount(item) == 0;
            int reason = t == null ? 1 : useDmd && u.Diamond < price ? 2 : 0;
            var body = new JObject { ["seatId"] = u.SeatId, ["reason"] = reason, ["useDmd"] = useDmd, ["str"] = reason == 2 ? "string_zuanshibuzu" : "" };
            if (reason != 0)
            {
                Reply(s, skill, null, body);
                return;
            }
            Add(u, useDmd ? "user:diamond" : "item:" + item, useDmd ? -price : -1);
            Quest(u, "3", 1);
            double now = state.Clock();
            Table.Group summoned = null;
            switch (skill)
            {
                case "focus_use": u.FocusEnd = now + seconds; break;
                case "storm_use": u.StormEnd = now + seconds; break;
                case "skill_freeze":
                    t.Freeze(now, now + seconds);
                    body["isUseDiamond"] = useDmd;
                    body["frozenTime"] = t.FrozenAt;
                    break;
                case "magicLamp":
                    summoned = t.Summon(Catalog.SummonGroup, now);
                    body["groupId"] = summoned.GrpId;
                    break;
                default: u.Bomb = item; break;
            }
            Broadcast(t, skill, null, Body(u, body));
            if (summoned != null) AddGroups(t, u, new[] { summoned });
        }

        /// <summary>focus_fish / storm_fish {fId}: the fish the seat's bullets follow while its lock
        /// (fury) is on, to the table; nothing for a fish not on the table.</summary>
        void LockFish(Session s, JObject p, string action)
        {
            User u = s.User;
            Table t = TableOf(u);
            int fId = (int?)p["fId"] ?? 0;
            bool on = action == "focus_fish" ? u.FocusEnd > 0 : u.StormEnd > 0;
            if (t != null && on && t.Alive(fId, state.Clock()) != null)
                Broadcast(t, action, null, Body(u, new { seatId = u.SeatId, fId }));
        }

        /// <summary>laser_shot {x, y}: the seat's laser fires that way, to the table.</summary>
        void LaserShot(Session s, JObject p)
        {
            if (TableOf(s.User) is Table t)
                Broadcast(t, "laser_shot", null, Body(s.User, new { seatId = s.User.SeatId, x = (float?)p["x"] ?? 0, y = (float?)p["y"] ?? 0 }));
        }

        /// <summary>nbomb_shot / supper_nbomb_shot {x, y}: the nuke taken up flies there (the shot
        /// to the table) and blows up the first ordinary fish on the table up to its count, each
        /// paying its multiple × the nuke's bet (Catalog.Bombs): nbomb_explode /
        /// supper_nbomb_explode {seatId, x, y, win, items: fish id -> gain}. Nothing without a nuke
        /// of that kind taken up. A hosted robot's (robot_seatId) is the robot's.</summary>
        void BombShot(Session s, JObject p, int item, string name)
        {
            User u = Actor(s.User, p);
            Table t = TableOf(u);
            if (t == null || u.Bomb != item) return;
            u.Bomb = 0;
            float x = (float?)p["x"] ?? 0, y = (float?)p["y"] ?? 0;
            Broadcast(t, name + "_shot", null, Body(u, new { seatId = u.SeatId, x, y }));
            var (count, bet) = Catalog.Bombs[item];
            int cards = u.MiniGameCards;
            var items = BlowUp(u, t, count, bet);
            Broadcast(t, name + "_explode", null, Body(u, new { seatId = u.SeatId, x, y, win = items.Values.Sum(), items }));
            if (u.MiniGameCards != cards) CardInfo(u);
        }

        /// <summary>The first ordinary fish on the screen (in for half a second at least: a client
        /// busy for a moment, as with the first load of a bomb, has not drawn one just come in), up
        /// to count, die by the player at that bet (a nuke, a fish bomb's burst): fish id -> gain.
        /// The wallet goes out in a "chg".</summary>
        Dictionary<string, long> BlowUp(User u, Table t, int count, int bet)
        {
            double now = state.Clock();
            var items = new Dictionary<string, long>();
            foreach (Table.Fish f in t.Fishes.Values.Where(f => f.Kind.Special == "" && t.Alive(f.Id, now) != null && f.Enter <= t.Elapsed(now) - 0.5).OrderBy(f => f.Id).Take(count).ToList())
                items[f.Id.ToString()] = KillFish(u, t, f, bet);
            u.Dirty = true;
            return items;
        }

        // ---- special fish skills ----

        /// <summary>The seat's caught special of that skill: by its fish id, or any when fId is 0.</summary>
        Table.Special SpecialOf(User u, Table t, int fId, string skill)
        {
            if (t == null) return null;
            if (fId != 0) return t.Specials.TryGetValue(fId, out var sp) && sp.Kind.Special == skill && sp.SeatId == u.SeatId ? sp : null;
            return t.Specials.Values.FirstOrDefault(sp => sp.Kind.Special == skill && sp.SeatId == u.SeatId);
        }

        /// <summary>drill_fire {fId, x, y}: the seat's drill is shot, to the table; it bores for
        /// Catalog.DrillSeconds (reason 1, to the player only: no drill of that fish).</summary>
        void DrillFire(Session s, JObject p)
        {
            User u = s.User;
            Table t = TableOf(u);
            int fId = (int?)p["fId"] ?? 0;
            var sp = SpecialOf(u, t, fId, "drill");
            int reason = sp == null ? 1 : 0;
            JObject body = Body(u, new { reason, seatId = u.SeatId, drillFishId = fId, x = (float?)p["x"] ?? 0, y = (float?)p["y"] ?? 0 });
            if (reason != 0)
            {
                s.Send("drill_fire", null, body);
                return;
            }
            sp.NextAt = state.Clock() + Catalog.DrillSeconds;
            Broadcast(t, "drill_fire", null, body);
        }

        /// <summary>drill_hit {hitFishId, fId}: the drill kills a fish of multiple 20 or less on its
        /// way; bigger fish are only hit.</summary>
        void DrillHit(Session s, JObject p)
        {
            User u = s.User;
            Table t = TableOf(u);
            var sp = SpecialOf(u, t, (int?)p["fId"] ?? 0, "drill");
            int fishId = (int?)p["hitFishId"] ?? 0;
            Table.Fish fish = sp == null ? null : t.Alive(fishId, state.Clock());
            bool caught = fish != null && fish.Kind.Special == "" && fish.Kind.Multiple <= 20;
            long gain = caught ? KillFish(u, t, fish, sp.Bet) : 0;
            JObject body = Body(u, new { seatId = u.SeatId, fishId, weaponId = sp?.WeaponId ?? u.CurWeaponId, isCatched = caught ? 1 : 0, items = caught ? Drops(u, t, fish.Kind, gain) : new List<object>() });
            if (caught) Broadcast(t, "drill_hit", null, body);
            else s.Send("drill_hit", null, body);
        }

        /// <summary>The explosions of the caught specials (drill, hammer, palm, boss rounds,
        /// phoenix): every listed ordinary fish still alive dies and pays its multiple × the bet
        /// the special was caught with (a boss round and the phoenix list each fish's drops, and
        /// the chip of its rounds so far, which the round panel counts up to); the wallet follows
        /// in a "chg". The special is used up (a boss after its last round). A boss round and the
        /// phoenix then publish the fish they removed (killedFishes), which a client deletes from
        /// those it has yet to bring on too.</summary>
        void Explode(Session s, JObject p, string skill, string reply)
        {
            User u = s.User;
            Table t = TableOf(u);
            int fId = (int?)p["fId"] ?? 0;
            var sp = SpecialOf(u, t, fId, skill);
            var gains = new Dictionary<int, long>();
            int cards = u.MiniGameCards;
            if (sp != null)
            {
                fId = t.Specials.First(kv => kv.Value == sp).Key;
                foreach (int id in (p["fishes"] as JArray)?.Select(x => (int)x).Distinct() ?? Enumerable.Empty<int>())
                    if (t.Alive(id, state.Clock()) is Table.Fish f && f.Kind.Special == "")
                        gains[id] = KillFish(u, t, f, sp.Bet);
                sp.Round++;
                sp.Total += gains.Values.Sum();
                u.Dirty = true;
                Quest(u, "3", 1);
                if (sp.Round >= Math.Max(1, sp.Kind.Rounds))
                    t.Specials.Remove(fId);
            }
            long gain = gains.Values.Sum();
            int weaponId = sp?.WeaponId ?? u.CurWeaponId;
            var items = gains.ToDictionary(kv => kv.Key.ToString(), kv => kv.Value);
            var catchFishes = gains.ToDictionary(kv => kv.Key.ToString(), kv => new[] { new { name = "user:chip", count = kv.Value } });
            object fields = reply switch
            {
                "drill_explode" => new { seatId = u.SeatId, drillFishId = fId, weaponId, x = (float?)p["x"] ?? 0, y = (float?)p["y"] ?? 0, gain, items },
                "round_catch_gain" => new { seatId = u.SeatId, fId, round = sp?.Round ?? 0, chip = sp?.Total ?? 0, catchFishes },
                "fire_phoenix_dead" => new { seatId = u.SeatId, fId, round = 1, chip = gain, catchFishes },
                _ => (object)new { seatId = u.SeatId, weaponId, gain, items },
            };
            JObject body = Body(u, fields);
            if (sp == null) { s.Send(reply, null, body); return; }
            Broadcast(t, reply, null, body);
            if ((skill == "boss" || skill == "phoenix") && gains.Count > 0)
                Broadcast(t, "killedFishes", null, Body(u, new { fishes = gains.Keys }));
            if (sp.Catch != null) Broadcast(t, "catch_success", null, sp.Catch);
            sp.Catch = null;
            if (u.MiniGameCards != cards) CardInfo(u);
        }

        // ---- room lottery and mini game ----

        /// <summary>lottery_task: after Catalog.LotteryNeedFish catches of 10x fish a draw at the
        /// grade the pool those catches filled reaches (Catalog.LotteryGrade; the reply's level
        /// counts from 0), then the rating's cue (RatingCue). Reason 1: not enough catches.</summary>
        void LotteryTask(Session s)
        {
            User u = s.User;
            Table t = TableOf(u);
            if (t == null || u.LotteryFish < Catalog.LotteryNeedFish)
            {
                Reply(s, "lottery_task", null, new { reason = 1, seatId = u.SeatId });
                return;
            }
            int grade = Catalog.LotteryGrade(u.LotteryPool);
            int prize = 1 + u.Rng.Next(6);
            Give(u, new[] { Catalog.LotteryPrize(grade, prize) });
            Quest(u, "4", 1);
            u.LotteryFish = 0;
            u.LotteryPool = 0;
            Broadcast(t, "lottery_task", null, Body(u, new { reason = 0, seatId = u.SeatId, reward = new { level = grade - 1, prize = "prize" + prize } }));
            RatingCue(u, 4);
        }

        /// <summary>mini_game_start: a card (one per catch of a 50x fish) opens the mermaid game:
        /// Catalog.MiniGameCoins coins, one witch that ends it, two mermaids (20× the bet), the
        /// rest gold (5-10×).</summary>
        void MiniGameStart(Session s)
        {
            User u = s.User;
            Table t = TableOf(u);
            if (t == null || u.MiniGameCards == 0 || u.MiniGame != null)
            {
                Reply(s, "mini_game_start", null, new { reason = 1, seatId = u.SeatId, cardId = 0 });
                return;
            }
            u.MiniGameCards--;
            int bet = Catalog.WeaponMultiple(u.CurWeaponId);
            int coins = Catalog.MiniGameCoins;
            var round = new MiniGameRound { CardId = 8101, Bet = bet, Types = new int[coins], Wins = new int[coins] };
            var order = Enumerable.Range(0, coins).OrderBy(_ => u.Rng.Next()).ToList();
            for (int i = 0; i < coins; i++)
            {
                int loc = order[i];
                round.Types[loc] = i == 0 ? 3 : i < 3 ? 1 : 2;
                round.Wins[loc] = i == 0 ? 0 : i < 3 ? 20 * bet : (5 + u.Rng.Next(6)) * bet;
            }
            u.MiniGame = round;
            Broadcast(t, "mini_game_start", null, Body(u, new { reason = 0, seatId = u.SeatId, cardId = round.CardId }));
        }

        /// <summary>miniGame_draw {index, cardId}: turns a coin; the witch or the last gold coin
        /// ends the game and pays the total (reason 1: no game, 2: bad or turned coin).</summary>
        void MiniGameDraw(Session s, JObject p)
        {
            User u = s.User;
            Table t = TableOf(u);
            MiniGameRound g = u.MiniGame;
            int loc = int.TryParse((string)p["index"], out int i) ? i : -1;
            int reason = t == null || g == null ? 1 : loc < 0 || loc >= g.Types.Length || g.Drawn.Contains(loc) ? 2 : 0;
            if (reason != 0)
            {
                Reply(s, "miniGame_draw", null, new { reason, seatId = u.SeatId });
                return;
            }
            g.Drawn.Add(loc);
            g.Total += g.Wins[loc];
            bool end = g.Types[loc] == 3 || g.Drawn.Count == g.Types.Length - 1 && !g.Drawn.Any(d => g.Types[d] == 3);
            if (end)
            {
                u.Gold += g.Total;
                u.MiniGame = null;
            }
            Broadcast(t, "miniGame_draw", null, Body(u, new { reason, seatId = u.SeatId, isEnd = end ? 1 : 0, loc, win = g.Wins[loc], totalWin = g.Total, reward = g.Types[loc] }));
        }
    }
}
