// Part of the game server stand-in (not the real server): the room events: the golden pig and its
// shared pool, the gods of wealth and the bull whose value grows with the hits, the Nian monster
// (activity "bignian2018") that every player's bullets hurt, and the competition drops of an arena.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Requests
    {
        const string NianActivity = "bignian2018";

        /// <summary>The events' state to a player sitting down: goldenPigInfo (state 1 while the
        /// pig is out, the pool), the values of the bosses out and, while the Nian activity is
        /// open, bigNianInfo (stat 0 none, 1 coming, 2 out; its stages and hit points).</summary>
        void EventInfo(User u, Table t)
        {
            Push(u, "goldenPigInfo", null, Body(u, new { goldenPigState = t.PigFish != 0 ? 1 : 0, lotteryPool = Digits(t.PigPool) }));
            foreach (int fishId in t.Values.Keys) SendValue(u, t, fishId);
            if (!state.Activities.Contains(NianActivity)) return;
            long stage = NianStage(t);
            Push(u, "bigNianInfo", null, Body(u, new
            {
                bigNianHp = t.NianFish != 0 ? t.NianHp : 3 * stage, bigNianLeftTs = (int)NianLeft(t, state.Clock()), bigNianOpen = true,
                bigNianStat = t.NianFish != 0 ? 2 : t.NianReady ? 1 : 0, bigNianVersion = 1, stageHpInfo = new[] { stage, stage, stage },
            }));
        }

        /// <summary>The hit points of each of the Nian monster's three stages at the table's bet.</summary>
        static long NianStage(Table t) => Catalog.NianStageHp * t.Room.HpScale;

        /// <summary>The pool as the title shows it: its digits.</summary>
        static string[] Digits(long n) => n.ToString().Select(c => c.ToString()).ToArray();

        /// <summary>Seconds of the table's time until the next time of the cycle at that second.</summary>
        static double Until(double elapsed, double at) => ((at - elapsed) % Catalog.EventCycle + Catalog.EventCycle) % Catalog.EventCycle;

        /// <summary>Seconds until the Nian monster comes (coming) or leaves (out).</summary>
        double NianLeft(Table t, double now)
        {
            double at = t.Elapsed(now);
            if (t.NianFish != 0 && t.Fishes.TryGetValue(t.NianFish, out Table.Fish f)) return Math.Max(0, f.Exit - at);
            return Until(at, Catalog.NianAt);
        }

        /// <summary>Each tick: the events due at this second of the table's cycle begin (a group
        /// comes in: the golden pig with game_gold_pig_start, a god of wealth or the bull after
        /// its value; the Nian monster's game_big_nian_ready, then game_big_nian_start with its
        /// group and hit points, game_big_nian_near_end before it leaves), and those whose fish left end
        /// (game_gold_pig_end, game_big_nian_end).</summary>
        void RoomEvents(Table t, double now)
        {
            User first = t.Players.FirstOrDefault();
            if (first == null) return;
            double at = t.Elapsed(now), last = t.EventsAt;
            t.EventsAt = at;
            if (last < 0) return;
            bool Due(double when) => Math.Floor((at - when) / Catalog.EventCycle) > Math.Floor((last - when) / Catalog.EventCycle);
            bool nian = state.Activities.Contains(NianActivity);

            if (t.PigFish != 0 && t.Alive(t.PigFish, now) == null) PigEnd(t, first);
            foreach (int fishId in t.Values.Keys.Where(id => t.Alive(id, now) == null).ToList()) t.Values.Remove(fishId);
            if (t.NianFish != 0 && t.Alive(t.NianFish, now) == null) NianEnd(t, null, now);

            foreach (var (when, grpId) in Catalog.EventTimes.Where(e => Due(e.at)))
            {
                if (grpId == "golden_pig" && t.PigFish != 0) continue;
                Table.Group g = t.Summon(grpId, now);
                if (grpId == "golden_pig")
                {
                    t.PigFish = g.StartId;
                    t.PigPool = Catalog.PigPool * t.Room.HpScale;
                    Broadcast(t, "game", "gold_pig_start", Body(first, new { lotteryPool = Digits(t.PigPool) }));
                }
                else
                {
                    t.Values[g.StartId] = t.Fishes[g.StartId].Kind.Multiple;
                    foreach (User u in t.Players) SendValue(u, t, g.StartId);
                }
                AddGroups(t, first, new[] { g });
            }

            if (!nian) return;
            if (Due(Catalog.NianReadyAt) && t.NianFish == 0)
            {
                t.NianReady = true;
                Broadcast(t, "game", "big_nian_ready", Body(first, new { bigNianVersion = 1, leftTs = (int)Until(at, Catalog.NianAt) }));
            }
            if (Due(Catalog.NianAt) && t.NianFish == 0)
            {
                long stage = NianStage(t);
                Table.Group g = t.Summon("bignian_01", now);
                t.NianReady = false;
                t.NianFish = g.StartId;
                t.NianHp = 3 * stage;
                t.NianDamage.Clear();
                Broadcast(t, "game", "big_nian_start", Body(first, new { leftTs = (int)NianLeft(t, now), stageHpInfo = new[] { stage, stage, stage } }));
                AddGroups(t, first, new[] { g });
                Broadcast(t, "game", "big_nian_co_hp", Body(first, new { currentHp = t.NianHp }));
            }
            if (t.NianFish != 0 && Due(Catalog.NianAt + Catalog.EventGroups["bignian_01"][0].Exit - Catalog.NianWarn))
                foreach (User u in t.Players) Push(u, "game", "big_nian_near_end", Body(u, null));
        }

        /// <summary>fortune_boss_update {type, level, value, maxValue} for a god of wealth,
        /// shenniu_boss_update {type, value, maxValue} for the bull (type: the fish's kind).</summary>
        void SendValue(User to, Table t, int fishId)
        {
            int kind = t.Fishes[fishId].Kind.Id, value = t.Values[fishId];
            int level = 1 + Catalog.WealthLevels.Count(v => value >= v);
            if (kind == 1525) Push(to, "shenniu_boss_update", null, Body(to, new { type = kind, value, maxValue = Catalog.BossMaxValue }));
            else Push(to, "fortune_boss_update", null, Body(to, new { type = kind, level, value, maxValue = Catalog.BossMaxValue }));
        }

        /// <summary>A bullet that hit a fish and did not kill it: on the golden pig it adds its bet
        /// to the pool (game_co_lottery_pool), on a god of wealth or the bull its bet in the room's
        /// bet to the value (the update to the table).</summary>
        void EventHit(User u, Table t, Table.Fish fish, int bet)
        {
            if (fish.Id == t.PigFish)
            {
                t.PigPool += bet;
                Broadcast(t, "game", "co_lottery_pool", Body(u, new { lotteryPool = Digits(t.PigPool) }));
            }
            if (!t.Values.TryGetValue(fish.Id, out int value)) return;
            t.Values[fish.Id] = Math.Min(Catalog.BossMaxValue, value + Math.Max(1, bet / t.Room.HpScale));
            foreach (User p in t.Players) SendValue(p, t, fish.Id);
        }

        /// <summary>A fish caught (before its catch is told): an arena's competition drop to the
        /// catcher (cmp_rank_competition_drop_info {FishId, Count, Name}); the golden pig's slot
        /// (game_golden_pig_kill_reward: three symbols, the pool's share each pays, double for three
        /// alike, the chip paid) and its end; a god of wealth or the bull pays its value, not its
        /// multiple: returns what it pays over the catch's gain.</summary>
        long EventCatch(User u, Table t, Table.Fish fish, int bet)
        {
            int drop = Math.Min(Catalog.CompetitionMaxDrop, fish.Kind.Multiple / Catalog.CompetitionMultiple);
            if (t.Room.Type != null && drop > 0)
                Push(u, "cmp_rank", "competition_drop_info", Body(u, new { FishId = fish.Id, Count = drop, Name = "item:" + Catalog.CompetitionItem }));
            if (fish.Id == t.PigFish)
            {
                int[] symbols = Enumerable.Range(0, 3).Select(i => 1 + t.Roll(-(fish.Id * 10L + i), Catalog.PigSymbolPercent.Length)).ToArray();
                long[] scores = symbols.Select(sym => t.PigPool * Catalog.PigSymbolPercent[sym - 1] / 100).ToArray();
                int scoreDouble = symbols.Distinct().Count() == 1 ? 2 : 1;
                long rewardChip = scores.Sum() * scoreDouble;
                Add(u, "user:chip", rewardChip);
                Broadcast(t, "game", "golden_pig_kill_reward", Body(u, new { code = 0, seatId = u.SeatId, lotteryList = symbols, lotteryScore = scores, scoreDouble, rewardChip }));
                PigEnd(t, u);
            }
            if (!t.Values.Remove(fish.Id, out int value)) return 0;
            long extra = (long)(value - fish.Kind.Multiple) * bet;
            u.Gold += extra;
            return extra;
        }

        void PigEnd(Table t, User actor)
        {
            t.PigFish = 0;
            t.PigPool = 0;
            Broadcast(t, "game", "gold_pig_end", Body(actor, null));
        }

        /// <summary>A bullet on the Nian monster: its bet hurts it (game_big_nian_co_hp to the
        /// table); a stage broken pays its breaker NianStageMultiple × the bet
        /// (game_big_nian_lose_hp); at 0 it dies (NianEnd). False for any other fish.</summary>
        bool NianHit(User u, Table t, Table.Fish fish, int bet)
        {
            if (fish.Id != t.NianFish) return false;
            long stage = NianStage(t);
            long before = t.NianHp;
            t.NianHp = Math.Max(0, before - bet);
            t.NianDamage[u.UserId] = t.NianDamage.GetValueOrDefault(u.UserId) + (before - t.NianHp);
            Broadcast(t, "game", "big_nian_co_hp", Body(u, new { currentHp = t.NianHp }));
            for (long left = (before - 1) / stage * stage; left >= t.NianHp && left < before; left -= stage)
            {
                var rewards = new[] { Reward.Chip((long)Catalog.NianStageMultiple * bet) };
                Broadcast(t, "game", "big_nian_lose_hp", Body(u, new { fishId = fish.Id, catchUserId = u.UserId, lose = stage, leftHp = t.NianHp, rewards = Give(u, rewards) }));
            }
            if (t.NianHp == 0) NianEnd(t, u, state.Clock());
            return true;
        }

        /// <summary>The Nian monster's end, to each player with its damage and the ranking
        /// (name, damage): killed by the catcher (game_big_nian_dead; everyone who hurt it gets
        /// Catalog.NianRewards, game_server_big_nian_get_reward) or gone (game_big_nian_end).</summary>
        void NianEnd(Table t, User catcher, double now)
        {
            int fishId = t.NianFish;
            t.NianFish = 0;
            if (catcher != null && t.Fishes.TryGetValue(fishId, out Table.Fish f)) t.Kill(f);
            var rankInfo = t.NianDamage.OrderByDescending(kv => kv.Value).Select((kv, i) => new { rank = i + 1, name = state.FindUser(kv.Key)?.Name ?? "", damage = kv.Value }).ToList();
            long nextTs = state.Now + (long)Until(t.Elapsed(now), Catalog.NianAt);
            string date = DateTimeOffset.FromUnixTimeSeconds(state.Now).ToString("yyyy-MM-dd");
            foreach (User u in t.Players)
                Push(u, "game", catcher != null ? "big_nian_dead" : "big_nian_end", Body(u, new
                {
                    fishId, catchUserId = catcher?.UserId ?? 0, rankInfo, mineDamage = t.NianDamage.GetValueOrDefault(u.UserId), nextTs, startDate = date, endDate = date,
                }));
            if (catcher == null) return;
            foreach (User u in t.Players.Where(p => t.NianDamage.ContainsKey(p.UserId)))
            {
                Push(u, "game", "server_big_nian_get_reward", Body(u, new { code = 0, rewards = Give(u, Catalog.NianRewards) }));
                Flush(u);
            }
        }
    }
}
