// Part of the game server stand-in (not the real server): the activities: dole, pearl gift, magic
// box, lucky wheel, pinball, hatching, arena, hunt-shark, lucky strike, themes and small buys.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Requests
    {
        void AddActivity()
        {
            On("game/discount_gift_bkrpt", (s, p) => DoleInfo(s, "game"));
            On("table_call2/discount_gift_bkrpt", (s, p) => DoleInfo(s, "table_call2"));
            On("game/discount_gift_lottery", (s, p) => DoleLottery(s, "game"));
            On("table_call2/discount_gift_lottery", (s, p) => DoleLottery(s, "table_call2"));
            On("game/peal_present_reward", PearlReward);
            On("game/peal_present_notice", PearlNotice);
            On("table_call2/peal_present_discount_gift_info", PearlBankruptGift);
            On("game/get_magicbox_info", (s, p) => MagicInfo(s));
            On("game/get_magicbox_rewards", (s, p) => MagicRewards(s));
            On("game/magicbox_slot", (s, p) => MagicSlot(s));
            On("game/luck_roulette_buy", WheelBuy);
            On("game/close_luck_roulette_settle_tip", WheelClose);
            On("game/abandon_luck_roulette", WheelAbandon);
            On("game/get_pinball_info", (s, p) => PinballInfo(s));
            On("game/get_pinball_v1_info", PinballProInfo);
            On("egg_collect/get_total_info", (s, p) => HatchInfo(s));
            On("egg_collect/start_hatch", StartHatch);
            On("egg_collect/get_hatch_rewards", HatchRewards);
            On("egg_collect/destroy_position", DestroyPit);
            On("egg_collect/unlock_position", UnlockPit);
            On("egg_collect/egg_synthesize", MergeEggs);
            On("match/list", (s, p) => Reply(s, "match", "list", new { rooms = state.Arenas.Select(r => new { rid = r.RoomId, sceneName = r.Name, type = r.Type }) }));
            On("match/reward_list", ArenaRewardList);
            On("match/info", ArenaInfo);
            On("match/enter", ArenaEnter);
            On("match/famous", ArenaFamous);
            On("match/info_ystd", ArenaYesterday);
            On("game/enterCNYDefend", (s, p) => CnyInfo(s));
            On("table_call2/enterCNYDefend", (s, p) => CnyInfo(s));
            On("game/getCNYRank", (s, p) => CnyRank(s));
            On("game/getCNYSingleDamageRank", (s, p) => CnyDayRank(s));
            On("game/second_anniversary_lottery", LuckyStrike);
            On("game/second_anniversary_lottery_lock_box_reward", LuckyStrikeBox);
            On("game/second_anniversary_buy_egg", BuyEgg);
            On("game/disturb_sky_buy_peach", BuyPeach);
            On("game/baicaishen_put_in", Baicaishen);
            On("activity_fish/theme_set_moduletip", ThemeRemind);
            On("activity_fish/theme_get_task_reward", ThemeTask);
            On("activity_fish/theme_exchange_reward", ThemeExchange);
        }

        // ---- dole (discount gift wheel for broke players) ----

        /// <summary>The wheel pays the gift's gold once more times one of these extras (the
        /// catalog lists the multiples of the gold in all).</summary>
        static double[] DoleExtras(Product pr) => pr.Multiples.Select(m => Math.Round(m - 1, 2)).ToArray();

        JObject DoleGift(string id)
        {
            Product pr = Catalog.FindProduct(id);
            double[] extras = DoleExtras(pr);
            return JObject.FromObject(new { gold = pr.Content[0].Count, price = pr.Price, prodId = pr.Id, maxMultiple = (int)extras.Max(), multiples = extras });
        }

        /// <summary>The two dole gifts; shown (showType 1) to a broke player; needLottery once one
        /// was bought.</summary>
        void DoleInfo(Session s, string cmd)
        {
            User u = s.User;
            Reply(s, cmd, "discount_gift_bkrpt", new
            {
                gift1 = DoleGift("TY28DOLEGIFT01"), gift2 = DoleGift("TY28DOLEGIFT02"), endTime = (state.Today + 1) * 86400,
                needLottery = u.DolePending != null, showType = u.Gold < Catalog.BankruptLine ? 1 : 0, wheelShowType = 0,
                leftAddItemCount = 0, rightAddItemCount = 0,
            });
        }

        /// <summary>The bought gift's gold plus that gold times an extra rolled from its list, on
        /// one reel (the second index -1: no second reel); code 1 and no gold when nothing was
        /// bought.</summary>
        void DoleLottery(Session s, string cmd)
        {
            User u = s.User;
            Product pr = u.DolePending == null ? null : Catalog.FindProduct(u.DolePending);
            if (pr == null)
            {
                Reply(s, cmd, "discount_gift_lottery", new { code = 1, index = new int[0], multiple = new float[0], goldTotal = 0 });
                return;
            }
            u.DolePending = null;
            double[] extras = DoleExtras(pr);
            int i = u.Rng.Next(extras.Length);
            long gold = pr.Content[0].Count + (long)Math.Round(pr.Content[0].Count * extras[i]);
            Add(u, "user:chip", gold);
            Reply(s, cmd, "discount_gift_lottery", new { code = 0, index = new[] { i, -1 }, multiple = new[] { extras[i], 0 }, goldTotal = gold, addItemCount = 0, addItemName = "" });
        }

        // ---- pearl gift ----

        int PearlLeft()
        {
            if (state.PearlEnd == 0) state.PearlEnd = state.Now + 7 * 86400;
            return (int)Math.Max(0, state.PearlEnd - state.Now);
        }

        static int PearlsNeeded(int task) => 10 * task;
        /// <summary>What a pearl task pays: every second task the pinball's balls ("gangzhu"), the
        /// others chip and a laser.</summary>
        static Reward[] PearlRewards(int task) => task % 2 == 0 ? new[] { new Reward("gangzhu", Catalog.PearlPinballBalls) }
            : new[] { Reward.Chip(20000L * task), Reward.Item(Catalog.Laser1, 1) };

        object PearlTask(User u) => new
        {
            task_id = u.PearlTask, current_peal_count = u.Pearls, require_peal_count = PearlsNeeded(u.PearlTask),
            items = PearlRewards(u.PearlTask).Select(r => new { name = r.Name, count = r.Count }),
        };

        /// <summary>peal_present_notice: the time left, and the current task (fish_id 0).</summary>
        void PearlNotice(Session s, JObject p)
        {
            Reply(s, "game", "peal_present_notice", new { notice_info = new { countdown_sec = PearlLeft() } });
            Reply(s, "game", "notify_peal_task_info", new { task_info = PearlTask(s.User), countdown_sec = PearlLeft(), fish_id = 0, drop_num = 0 });
        }

        /// <summary>Pearls dropped by a catch in a room: a tenth of the fish multiple.</summary>
        void PearlDrop(User u, Table.Fish fish)
        {
            double drop = fish.Kind.Multiple / 10;
            if (drop <= 0 || !state.Activities.Contains("peal_present_gift") || PearlLeft() == 0) return;
            u.Pearls += drop;
            Push(u, "game", "notify_peal_task_info", Body(u, new { task_info = PearlTask(u), countdown_sec = PearlLeft(), fish_id = fish.Id, drop_num = drop }));
        }

        /// <summary>peal_present_reward {task_id}: the current task with enough pearls pays and
        /// the next task starts (success false otherwise).</summary>
        void PearlReward(Session s, JObject p)
        {
            User u = s.User;
            bool success = ((int?)p["task_id"] ?? 0) == u.PearlTask && u.Pearls >= PearlsNeeded(u.PearlTask) && PearlLeft() > 0;
            JArray rewards = new JArray();
            if (success)
            {
                rewards = Give(u, PearlRewards(u.PearlTask));
                u.Pearls -= PearlsNeeded(u.PearlTask);
                u.PearlTask++;
            }
            Reply(s, "game", "peal_present_reward", new { success, rewards, task_info = PearlTask(u), countdown_sec = PearlLeft() });
        }

        /// <summary>The pearl gift for a broke player in a room (answered under game_). The ask
        /// made on entering a room (mark_start) also opens the pearl button there
        /// (peal_present_open_check) and sends the current task (fish_id 0).</summary>
        void PearlBankruptGift(Session s, JObject p)
        {
            Product pr = Catalog.FindProduct("TY28PEARLGIFT1");
            Reply(s, "game", "peal_present_discount_gift_info", new
            {
                isOpen = s.User.Gold < Catalog.BankruptLine, countdown = PearlLeft(),
                giftList = new[] { new { prodId = pr.Id, price = pr.Price, items = List(pr.Content) } },
            });
            if (p["mark_start"] == null) return;
            Reply(s, "game", "peal_present_open_check", new { isOpen = state.Activities.Contains("peal_present_gift") && PearlLeft() > 0 });
            Reply(s, "game", "notify_peal_task_info", new { task_info = PearlTask(s.User), countdown_sec = PearlLeft(), fish_id = 0, drop_num = 0 });
        }

        // ---- magic box ----

        void MagicDay(User u)
        {
            if (u.MagicDay == state.Today) return;
            u.MagicDay = state.Today;
            u.MagicSlots = 1;
        }

        void MagicInfo(Session s)
        {
            User u = s.User;
            MagicDay(u);
            Reply(s, "game", "get_magicbox_info", new
            {
                res = new
                {
                    usedPositions = u.MagicUsed, isRoundEnd = u.MagicUsed.Count >= 30 ? 1 : 0, slotTimes = u.MagicSlots,
                    hasGotSlotTime = 1, dayLeftSeconds = (int)((state.Today + 1) * 86400 - state.Now),
                },
            });
        }

        void MagicRewards(Session s)
        {
            var res = Enumerable.Range(1, 30).Select(pos => new { pos, unlockday = (pos - 1) / 10 + 1, reward = new { name = Catalog.MagicReward(pos).Name, count = Catalog.MagicReward(pos).Count } });
            Reply(s, "game", "get_magicbox_rewards", new { res });
        }

        /// <summary>magicbox_slot: opens a random unopened box and pays its reward; the thirtieth
        /// ends the round and the boxes close again (code 1: no spin left today).</summary>
        void MagicSlot(Session s)
        {
            User u = s.User;
            MagicDay(u);
            if (u.MagicSlots <= 0)
            {
                Reply(s, "game", "magicbox_slot", new { code = 1 });
                return;
            }
            var closed = Enumerable.Range(1, 30).Where(pos => !u.MagicUsed.Contains(pos)).ToList();
            int pos = closed[u.Rng.Next(closed.Count)];
            u.MagicSlots--;
            u.MagicUsed.Add(pos);
            bool roundEnd = u.MagicUsed.Count >= 30;
            if (roundEnd) u.MagicUsed.Clear();
            Reply(s, "game", "magicbox_slot", new { code = 0, res = new { pos, isRoundEnd = roundEnd ? 1 : 0, rewards = Give(u, new[] { Catalog.MagicReward(pos) }) } });
        }

        // ---- lucky wheel ----

        /// <summary>The wheel as the client draws it: the catalog's three rings, the inner one's
        /// top slot an arrow on (-1) to the jackpot row, which holds that slot's bonus.</summary>
        static readonly int[][] Wheel =
        {
            Catalog.Wheels[0], Catalog.Wheels[1],
            Catalog.Wheels[2].Take(Catalog.Wheels[2].Length - 1).Append(-1).ToArray(),
            new[] { Catalog.Wheels[2].Last() },
        };

        /// <summary>Pushed at login: the open wheel, or the result not yet closed.</summary>
        void WheelPush(Session s)
        {
            User u = s.User;
            if (!u.WheelOpen) return;
            if (u.WheelRound >= 0)
                Reply(s, "game", "recharge_luck_roulette_settle_info", new { info = new { wheel_deep = u.WheelRound, wheel_index = u.WheelIndex, other_addition = WheelAddition(u), base_chip = Catalog.WheelBaseChip, wheels = Wheel } });
            else
                Reply(s, "game", "recharge_luck_roulette_info", new { info = new { wheels = Wheel, base_chip = Catalog.WheelBaseChip, conch = Catalog.WheelConch } });
        }

        static int WheelAddition(User u) => (int)(Catalog.WheelBaseChip * u.Vip / 100);

        /// <summary>luck_roulette_buy: pays the conch, spins from the outer ring inwards (an arrow
        /// slot moves on, past the inner ring to the jackpot) and pays base × (100 + bonus)% plus
        /// 1% a VIP level (code 1: conch short or a result still open, 2: closed).</summary>
        void WheelBuy(Session s, JObject p)
        {
            User u = s.User;
            int code = !u.WheelOpen ? 2 : u.WheelRound >= 0 || !Pay(u, Reward.Conch(Catalog.WheelConch)) ? 1 : 0;
            if (code == 0)
            {
                int ring = 0, index = u.Rng.Next(Wheel[0].Length);
                while (Wheel[ring][index] < 0)
                    index = u.Rng.Next(Wheel[++ring].Length);
                u.WheelRound = ring;
                u.WheelIndex = index;
                u.WheelBonus = Wheel[ring][index];
                Add(u, "user:chip", Catalog.WheelBaseChip * (100 + u.WheelBonus) / 100 + WheelAddition(u));
            }
            Reply(s, "game", "luck_roulette_buy", new { ret = new { code, info = new { wheel_deep = Math.Max(0, u.WheelRound), wheel_index = u.WheelIndex, other_addition = WheelAddition(u) } } });
        }

        void WheelClose(Session s, JObject p)
        {
            int code = s.User.WheelRound >= 0 ? 0 : 1;
            s.User.WheelRound = -1;
            Reply(s, "game", "close_luck_roulette_settle_tip", new { ret = new { code } });
        }

        void WheelAbandon(Session s, JObject p)
        {
            int code = s.User.WheelOpen && s.User.WheelRound < 0 ? 0 : 1;
            if (code == 0) s.User.WheelOpen = false;
            Reply(s, "game", "abandon_luck_roulette", new { ret = new { code } });
        }

        // ---- pinball ----

        static readonly long[] Buckets = { 2000, 5000, 10000, 50000, 10000, 5000, 2000 };

        void PinballInfo(Session s)
        {
            User u = s.User;
            Reply(s, "game", "get_pinball_info", new { ballNum = u.Balls, chipNum = u.Balls * Buckets.Max(), bucketPool = Buckets, gameType = 0, is_buy_exchange = false, price = 6, product_id = "TY28C000610101" });
        }

        void PinballProInfo(Session s, JObject p)
        {
            User u = s.User;
            object Rewards(int k) => new[] { new { itemId = 101, itemCount = 100000L * k }, new { itemId = 3110, itemCount = (long)k } };
            Reply(s, "game", "get_pinball_v1_info", new
            {
                ballNum = u.BallsPro, chipNum = u.BallsPro * Buckets.Max() * 10, bucketPool = Buckets.Select(b => b * 10), gameType = 0,
                is_buy_exchange = false, isReconnect = (bool?)p["isReconnect"] ?? false, price = 30, product_id = "TY28C003010103",
                remain_buy_count = 3, ballAHit = 0, ballAMaxHit = 10, ballBHit = 0, ballBMaxHit = 20, ballCHit = 0, ballCMaxHit = 30,
                rewardA = Rewards(1), rewardB = Rewards(2), rewardC = Rewards(3),
            });
        }

        // ---- hatching eggs ----

        /// <summary>The client shows at most this many pits.</summary>
        const int MaxPits = 8;

        static int EggTier(int eggId) => Array.IndexOf(Catalog.Eggs, eggId) + 1;

        /// <summary>An egg in a pit as the client knows it: tier × 1000 + its kind (one kind a tier;
        /// the seventh tier is the mystical egg 7000).</summary>
        static int EggCode(Pit pit)
        {
            int tier = EggTier(pit.Egg);
            return tier == 7 ? 7000 : tier * 1000 + 1;
        }

        /// <summary>Conch to unlock pit n (the catalog's prices, doubling past its list).</summary>
        static long UnlockConch(int n) => n <= Catalog.HatchUnlockConch.Length ? Catalog.HatchUnlockConch[n - 1] : Catalog.HatchUnlockConch.Last() << (n - Catalog.HatchUnlockConch.Length);

        Pit PitAt(User u, int pos) => u.Pits.TryGetValue(pos, out Pit pit) && pit.Egg > 0 ? pit : null;

        long PitLeft(Pit pit) => pit.Chip >= Catalog.MysticalChip ? 0 : Math.Max(0, pit.Start + pit.Seconds - state.Now);

        static bool Mystical(Pit pit) => pit.Egg > 0 && EggTier(pit.Egg) == Catalog.MysticalTier;

        /// <summary>A player's mystical eggs (egg_collect_update_players): egg, sts, chip, pos.</summary>
        object MysticalEggs(User u) => u.Pits.Where(x => Mystical(x.Value))
            .Select(x => new { egg = EggCode(x.Value), sts = x.Value.Start, chip = x.Value.Chip, pos = x.Key }).ToList();

        /// <summary>egg_collect_update_players {is_enter, res: user id -> mystical eggs}: on sitting
        /// (is_enter) the sitter gets those of the table and the others the sitter's; after a shot
        /// its bet fills the shooter's mystical eggs, and the table gets them.</summary>
        void MysticalUpdate(User u, Table t, bool enter, long bet = 0)
        {
            var pits = u.Pits.Values.Where(x => Mystical(x) && (enter || x.Chip < Catalog.MysticalChip)).ToList();
            if (pits.Count == 0) return;
            foreach (Pit pit in pits) pit.Chip = Math.Min(Catalog.MysticalChip, pit.Chip + bet);
            var mine = new JObject { [u.UserId.ToString()] = JToken.FromObject(MysticalEggs(u)) };
            if (!enter) { Broadcast(t, "egg_collect", "update_players", Body(u, new { is_enter = false, res = mine })); return; }
            var all = new JObject();
            foreach (User o in t.Players) all[o.UserId.ToString()] = JToken.FromObject(MysticalEggs(o));
            Push(u, "egg_collect", "update_players", Body(u, new { is_enter = true, res = all }));
            Broadcast(t, "egg_collect", "update_players", Body(u, new { is_enter = true, res = mine }), u);
        }

        /// <summary>get_total_info: the hatch tables (get_static_info: hatch seconds and merge cost
        /// by star, the unlock prices from the third pit on, what each egg gives) and then the
        /// pits, each with its egg and the seconds left.</summary>
        void HatchInfo(Session s)
        {
            User u = s.User;
            HatchStatic(s);
            var positions = Enumerable.Range(1, u.PitsUnlocked).Select(pos => PitAt(u, pos) is Pit pit
                ? new { pos, egg = EggCode(pit), left = PitLeft(pit), sts = pit.Start }
                : new { pos, egg = 0, left = 0L, sts = 0L });
            Reply(s, "egg_collect", "get_total_info", new { code = 0, res = new { max_unlock = u.PitsUnlocked, now_ts = state.Now, sts = u.CreatedDay * 86400, ets = (u.CreatedDay + 30) * 86400, positions } });
        }

        /// <summary>get_static_info, also at login: a table's mystical eggs (HatchMystical) read it.</summary>
        void HatchStatic(Session s)
        {
            User u = s.User;
            Reply(s, "egg_collect", "get_static_info", new
            {
                code = 0,
                res = new
                {
                    egg_drop_times = u.Counter("egg_drops"),
                    mature = Enumerable.Range(1, Catalog.Eggs.Length).Select(t => new { star = t, cost_count = t == Catalog.MysticalTier ? Catalog.MysticalChip : Catalog.HatchSeconds(t),
                        cost_type = t == Catalog.MysticalTier ? "chip" : "currency", synthesize_cost = 0 }),
                    unlock_prices = Enumerable.Range(3, MaxPits - 2).Select(n => new { count = UnlockConch(n) }),
                    egg_tips = Catalog.Eggs.ToDictionary(id => (id - 10000).ToString(), id => string.Join("|", Catalog.EggReward(EggTier(id)).Select(r => (r.Name == "user:chip" ? "金币" : "水晶") + "x" + r.Count + "：100%"))),
                },
            });
        }

        /// <summary>unlock_position: opens the next pit for its conch (code 1: all open, 2: conch
        /// short).</summary>
        void UnlockPit(Session s, JObject p)
        {
            User u = s.User;
            int code = u.PitsUnlocked >= MaxPits ? 1 : !Pay(u, Reward.Conch(UnlockConch(u.PitsUnlocked + 1))) ? 2 : 0;
            if (code == 0) u.PitsUnlocked++;
            Reply(s, "egg_collect", "unlock_position", new { code, res = new { max_unlock = u.PitsUnlocked } });
        }

        /// <summary>start_hatch {position, eggId, useConch}: an egg from the bag goes into a free
        /// unlocked pit; with useConch it is ripe at once (code 1: bad or busy pit, 2: no such egg,
        /// 3: conch short).</summary>
        void StartHatch(Session s, JObject p)
        {
            User u = s.User;
            int pos = (int?)p["position"] ?? 0, egg = Sid(p["eggId"]);
            int tier = EggTier(egg);
            bool now = (bool?)p["useConch"] ?? false;
            int code = pos < 1 || pos > u.PitsUnlocked || PitAt(u, pos) != null ? 1 : tier < 1 || u.ItemCount(egg) == 0 ? 2
                : now && !Pay(u, Reward.Conch(Catalog.HatchConch(tier))) ? 3 : 0;
            if (code == 0)
            {
                Add(u, "item:" + egg, -1);
                u.Pits[pos] = new Pit { Egg = egg, Start = state.Now, Seconds = now ? 0 : Catalog.HatchSeconds(tier) };
            }
            Pit pit = PitAt(u, pos);
            Reply(s, "egg_collect", "start_hatch", new { code, res = new { egg = pit == null ? 0 : EggCode(pit), left = pit == null ? 0 : PitLeft(pit), position = pos, sts = pit?.Start ?? 0 } });
        }

        /// <summary>get_hatch_rewards {position, useConch}: a ripe egg's rewards; an unripe one
        /// only with useConch, for a diamond a whole minute left and one more (code 1: empty pit,
        /// 2: not ripe, 3: diamonds short). Asked in a room (inGame: a mystical egg filled there)
        /// the reply is "drop".</summary>
        void HatchRewards(Session s, JObject p)
        {
            User u = s.User;
            string action = (bool?)p["inGame"] == true ? "drop" : "get_hatch_rewards";
            int pos = (int?)p["position"] ?? 0;
            Pit pit = PitAt(u, pos);
            long left = pit == null ? 0 : PitLeft(pit);
            bool speed = left > 0 && ((bool?)p["useConch"] ?? false);
            int cost = (int)(left / 60 + 1);
            int code = pit == null ? 1 : left > 0 && !speed ? 2 : speed && !Pay(u, Reward.Diamond(cost)) ? 3 : 0;
            if (code != 0)
            {
                Reply(s, "egg_collect", action, new { code });
                return;
            }
            u.Pits.Remove(pos);
            var rewards = Catalog.EggReward(EggTier(pit.Egg));
            Give(u, rewards);
            Reply(s, "egg_collect", action, new
            {
                code, res = new { position = pos, egg = EggCode(pit), is_accelerate = speed, cost_diamond = speed ? cost : 0, rewards = List(rewards) },
            });
        }

        /// <summary>egg_synthesize {eggs: two eggs of one tier under 7}: both are used; the merge
        /// succeeds with (100 - 10 × tier)% and gives an egg of the next tier, else one of the same
        /// tier comes back (code 1: not two eggs of one tier, 2: not in the bag). res: the two
        /// used and the got egg as tier × 1000 + kind.</summary>
        void MergeEggs(Session s, JObject p)
        {
            User u = s.User;
            var eggs = (p["eggs"] as JArray)?.Select(Sid).ToList() ?? new List<int>();
            int tier = eggs.Count == 2 && eggs[0] == eggs[1] ? EggTier(eggs[0]) : 0;
            int code = tier < 1 || tier >= 7 ? 1 : u.ItemCount(eggs[0]) < 2 ? 2 : 0;
            if (code != 0)
            {
                Reply(s, "egg_collect", "egg_synthesize", new { code });
                return;
            }
            Add(u, "item:" + eggs[0], -2);
            int got = u.Rng.Next(100) < 100 - 10 * tier ? tier + 1 : tier;
            Add(u, "item:" + Catalog.Eggs[got - 1], 1);
            int Code(int t) => EggCode(new Pit { Egg = Catalog.Eggs[t - 1] });
            Reply(s, "egg_collect", "egg_synthesize", new { code, res = new[] { Code(tier), Code(tier), Code(got) } });
        }

        void DestroyPit(Session s, JObject p)
        {
            int pos = (int?)p["position"] ?? 0;
            bool ok = PitAt(s.User, pos) != null && s.User.Pits.Remove(pos);
            Reply(s, "egg_collect", "destroy_position", new { code = ok ? 0 : 1, res = new { position = pos, del_success = ok } });
        }

        // ---- arena ----

        int ArenaReason(User u, Room r) => r == null ? 3 : u.WeaponId < r.MinWeapon ? 7 : u.Gold < r.MinGold ? 8 : 0;

        /// <summary>Each player's total of an arena's matches on each day: the day, the player, its
        /// latest name and the total.</summary>
        IEnumerable<(long day, int uid, string nm, int s)> ArenaTotals(int roomId) =>
            state.ArenaResults.Where(r => r.RoomId == roomId).GroupBy(r => (r.Day, r.UserId))
                .Select(g => (g.Key.Day, g.Key.UserId, g.Last().Name, g.Sum(r => r.Score)));

        /// <summary>An arena's ranking of a day: the players' totals, highest first.</summary>
        List<(long day, int uid, string nm, int s)> ArenaRanking(int roomId, long day) =>
            ArenaTotals(roomId).Where(x => x.day == day).OrderByDescending(x => x.s).ThenBy(x => x.uid).ToList();

        /// <summary>The player's rank (0: not ranked) and total in a ranking.</summary>
        static (int rank, int score) RankOf(List<(long day, int uid, string nm, int s)> ranking, User u)
        {
            int i = ranking.FindIndex(x => x.uid == u.UserId);
            return i < 0 ? (0, 0) : (i + 1, ranking[i].s);
        }

        static JArray RankList(List<(long day, int uid, string nm, int s)> ranking) =>
            JArray.FromObject(ranking.Take(10).Select((x, i) => new { rk = i + 1, x.s, x.nm }));

        /// <summary>The Monday of a day's week, and a day as the windows show it.</summary>
        static long WeekOf(long day) => day - (day + 3) % 7;
        static string DayText(long day) => DateTimeOffset.FromUnixTimeSeconds(day * 86400).ToString("MM.dd");

        /// <summary>An arena's weekly champions, newest week first: the best day's total of each
        /// week, from the days before today.</summary>
        IEnumerable<(long week, (long day, int uid, string nm, int s) best)> ArenaKings(int roomId) =>
            ArenaTotals(roomId).Where(x => x.day < state.Today).GroupBy(x => WeekOf(x.day)).OrderByDescending(g => g.Key)
                .Select(g => (g.Key, g.OrderByDescending(x => x.s).ThenBy(x => x.uid).First()));

        /// <summary>This week's champion so far ({nm, s}), or null.</summary>
        JObject WeekChampion(int roomId) => ArenaKings(roomId).Where(k => k.week == WeekOf(state.Today))
            .Select(k => new JObject { ["nm"] = k.best.nm, ["s"] = k.best.s }).FirstOrDefault();

        /// <summary>An arena's match today: open from 9:00 to midnight, free; the player's total
        /// and rank among the day's players.</summary>
        JObject ArenaMatch(Room r, User u)
        {
            var (rank, score) = RankOf(ArenaRanking(r.RoomId, state.Today), u);
            return JObject.FromObject(new
            {
                type = r.Type, score, rank, state = 1,
                stime = (int)(state.Today * 86400 + 9 * 3600), etime = (int)((state.Today + 1) * 86400), fee = 0,
            });
        }

        /// <summary>The player's arena days that are over, newest first, with its rank.</summary>
        IEnumerable<(Room room, long day, int rank)> ArenaDaysOver(User u) => state.Arenas
            .SelectMany(r => ArenaTotals(r.RoomId).Where(x => x.uid == u.UserId && x.day < state.Today)
                .Select(x => (r, x.day, RankOf(ArenaRanking(r.RoomId, x.day), u).rank)))
            .OrderByDescending(x => x.day).ToList();

        /// <summary>match/reward_list: the arenas' matches today (goto) and the player's days over
        /// (lst): the rank, that day's hours, the matches played and the rank's reward (rwx).</summary>
        void ArenaRewardList(Session s, JObject p)
        {
            User u = s.User;
            var go = state.Arenas.Select(r =>
            {
                JObject m = ArenaMatch(r, u);
                m["canEnter"] = ArenaReason(u, r) == 0;
                return m;
            });
            var lst = ArenaDaysOver(u).Select(x =>
            {
                var rwx = new JObject();
                // The window shows each key as the reward's name: the arena's rewards are gold.
                if (Catalog.ArenaReward(x.rank) is Reward w) rwx["金币"] = w.Count;
                return JObject.FromObject(new
                {
                    x.rank, stime = x.day * 86400 + 9 * 3600, etime = (x.day + 1) * 86400, type = x.room.Type, roomId = x.room.RoomId.ToString(),
                    times = state.ArenaResults.Count(a => a.RoomId == x.room.RoomId && a.Day == x.day && a.UserId == u.UserId),
                    instId = x.room.RoomId + "_" + x.day, rwx,
                });
            });
            Reply(s, "match", "reward_list", new JObject { ["goto"] = new JArray(go), ["lst"] = new JArray(lst) });
        }

        /// <summary>The rewards of the player's ranks on days over (Catalog.ArenaReward) that are
        /// not paid yet: paid, and told (match_reward).</summary>
        void ArenaPay(User u)
        {
            var paid = new List<Reward>();
            foreach (var (room, day, rank) in ArenaDaysOver(u))
                if (Catalog.ArenaReward(rank) is Reward w && u.Counter("arena_paid_" + room.RoomId + "_" + day) == 0)
                {
                    u.Bump("arena_paid_" + room.RoomId + "_" + day);
                    paid.Add(w);
                }
            if (paid.Count > 0) Push(u, "match", "reward", Body(u, new { reason = 0, reward = Give(u, paid) }));
        }

        /// <summary>match/info {roomId}: that arena's match (the first arena for another id), with
        /// the day's ranking and the week's champion; the client opens the arena window on it.
        /// The rewards of days over are paid first.</summary>
        void ArenaInfo(Session s, JObject p)
        {
            ArenaPay(s.User);
            Room r = state.Arenas.Find(a => a.RoomId == ((int?)p["roomId"] ?? 0)) ?? state.Arenas[0];
            JObject m = ArenaMatch(r, s.User);
            m["roomId"] = r.RoomId;
            m["svTime"] = state.Now;
            m["rkLst"] = RankList(ArenaRanking(r.RoomId, state.Today));
            if (WeekChampion(r.RoomId) is JObject cp) m["weekCp"] = cp;
            Reply(s, "match", "info", m);
        }

        /// <summary>match/famous {roomId}: the arena's weekly champions (ArenaKings).</summary>
        void ArenaFamous(Session s, JObject p)
        {
            int roomId = (int?)p["roomId"] ?? 0;
            var lst = ArenaKings(roomId).Select(k => new
            {
                k.best.nm, k.best.uid, k.best.s, wks = DayText(k.week), wke = DayText(k.week + 6), purl = state.FindUser(k.best.uid)?.Purl ?? "",
            });
            Reply(s, "match", "famous", new { roomId, lst });
        }

        /// <summary>match/info_ystd {roomId}: the player's total and rank yesterday, yesterday's
        /// ranking, and the week's champion (nm, s).</summary>
        void ArenaYesterday(Session s, JObject p)
        {
            int roomId = (int?)p["roomId"] ?? 0;
            var ranking = ArenaRanking(roomId, state.Today - 1);
            var (rank, score) = RankOf(ranking, s.User);
            JObject cp = WeekChampion(roomId);
            Reply(s, "match", "info_ystd", new { roomId, score, rank, nm = (string)cp?["nm"] ?? "", s = (int?)cp?["s"] ?? 0, rkLst = RankList(ranking) });
        }

        /// <summary>match/enter {roomId}: seats the player at an arena table (reason 3: no such
        /// arena, 7: weapon under 1000x, 8: gold under 100000).</summary>
        void ArenaEnter(Session s, JObject p)
        {
            Room r = state.Arenas.Find(a => a.RoomId == ((int?)p["roomId"] ?? 0));
            int reason = ArenaReason(s.User, r);
            if (reason != 0) Reply(s, "match", "enter", new { reason });
            else Sit(s, r);
        }

        /// <summary>An arena table's matches go on: each player's time-limited task takes its next
        /// step when due; the player is warned of the match's end (match_end_notify: the minutes
        /// left); the match ends once its bullets are used up and none is in flight, or, unfinished,
        /// at the day's midnight (ArenaEnd).</summary>
        void ArenaDue(Table t, double now)
        {
            foreach (User u in t.Players.Where(x => x.Match != null).ToList())
            {
                Match m = u.Match;
                bool over = u.ArenaBullets == 0 && u.Bullets.Count == 0;
                if (over ? m.TaskStep == 2 : m.TaskStep < 3 && now >= m.TaskAt) ArenaTask(u, m, now);
                long end = (m.Day + 1) * 86400;
                if (!m.Warned && now >= end - Catalog.ArenaWarn)
                {
                    m.Warned = true;
                    Push(u, "match", "end_notify", Body(u, new { minutesLeft = (int)Math.Ceiling((end - now) / 60) }));
                }
                if (over || now >= end) ArenaEnd(u, t, over ? 0 : 1);
            }
        }

        /// <summary>The time-limited task's next step (cmd and action tlmt_task_ready, _start,
        /// _finish: taskId, timeLong, and at the finish the score caught while it ran, which then
        /// counts once more).</summary>
        void ArenaTask(User u, Match m, double now)
        {
            string action = new[] { "tlmt_task_ready", "tlmt_task_start", "tlmt_task_finish" }[m.TaskStep];
            int score = 0;
            if (m.TaskStep == 1) m.TaskScore = u.ArenaScore;
            if (m.TaskStep == 2) u.ArenaScore += score = u.ArenaScore - m.TaskScore;
            Push(u, action, action, Body(u, new { taskId = Catalog.ArenaTask, score, timeLong = (int)Catalog.ArenaTaskSeconds }));
            m.TaskAt = now + (++m.TaskStep == 1 ? Catalog.ArenaTaskStart - Catalog.ArenaTaskReady : Catalog.ArenaTaskSeconds);
        }

        /// <summary>A player's arena match ends (match_result). Reason 0, its bullets used up: its
        /// score with the bonuses of VIP (5% a level), the forged weapon and the artifacts (5% a
        /// level) is the day's result, and the player leaves the table; 1, the day's match time
        /// over first: unfinished, no result (the client's box then leaves). rank, totalScore and
        /// topScore: the player's place, total and best match in the day's ranking.</summary>
        void ArenaEnd(User u, Table t, int reason)
        {
            Match m = u.Match;
            u.Match = null;
            int roomId = t.Room.RoomId, vipAdd = 5 * u.Vip, weaponAdd = Catalog.ArenaWeaponAdd(u.WeaponId), artifactAdd = u.Artifacts.Values.Sum(l => 5 * l);
            if (reason == 0)
                state.ArenaResults.Add(new ArenaResult { Day = m.Day, RoomId = roomId, UserId = u.UserId, Name = u.Name, Score = u.ArenaScore * (100 + vipAdd + weaponAdd + artifactAdd) / 100 });
            var (rank, totalScore) = RankOf(ArenaRanking(roomId, m.Day), u);
            int topScore = state.ArenaResults.Where(r => r.RoomId == roomId && r.Day == m.Day && r.UserId == u.UserId).Select(r => r.Score).DefaultIfEmpty().Max();
            Push(u, "match", "result", Body(u, new { roomId, reason, rank, score = u.ArenaScore, vipAdd, weaponAdd, artifactAdd, totalScore, topScore }));
            if (reason == 0) LeaveTable(u, false);
        }

        // ---- hunt the shark (CNY) ----

        const long NianHp = 10000000;

        /// <summary>A player's hunt-shark day moves on to today: the damage of its last day is
        /// yesterday's when that was yesterday.</summary>
        void CnyRollDay(User u)
        {
            if (u.CnyDay == state.Today) return;
            u.CnyYesterdayDamage = u.CnyDay == state.Today - 1 ? u.CnyDayDamage : 0;
            u.CnyDayDamage = 0;
            u.CnyDay = state.Today;
        }

        void CnyInfo(Session s)
        {
            User u = s.User;
            foreach (User x in state.Users.Values) CnyRollDay(x);
            long damage = state.Users.Values.Sum(x => x.CnyDayDamage);
            Reply(s, "game", "enterCNYDefend", new
            {
                small_firecrackers = u.Firecrackers, big_firecrackers = u.BigFirecrackers, can_get_sfirecracker = 0, can_get_bfirecracker = 0,
                nian_type = "shark", nian_hp = Math.Max(0, NianHp - damage % NianHp), nian_full_hp = NianHp, reason = 0, isReceived = 0,
                is_last_day = 0, isUndead = 0, vipPrivilege = new { vip = u.Vip, addition = 5 * u.Vip },
                fishDrop = new JObject { ["1206"] = 1, ["1401"] = 2 }, dead_award = new { name = "user:chip", count = 1000000 },
            });
        }

        List<User> CnyRanked(Func<User, long> score)
        {
            foreach (User x in state.Users.Values) CnyRollDay(x);
            return state.Users.Values.Where(x => score(x) > 0).OrderByDescending(score).ThenBy(x => x.UserId).ToList();
        }

        void CnyRank(Session s)
        {
            var ranked = CnyRanked(x => x.CnyDamage);
            int mine = ranked.IndexOf(s.User) + 1;
            Reply(s, "game", "getCNYRank", new
            {
                myself = new { rank = mine, score = s.User.CnyDamage },
                rankDatas = ranked.Take(20).Select((x, i) => new { rank = i + 1, detail = new { name = x.Name, headUrl = x.Purl, vip = x.Vip, rankValue = x.CnyDamage } }),
                rankRewardForClientShow = new[] { 1, 2, 3 }.Select(i => new[] { new { name = "user:chip", count = 1000000 / i } }),
            });
        }

        void CnyDayRank(Session s)
        {
            var ranked = CnyRanked(x => x.CnyDayDamage).Take(10).ToList();
            Reply(s, "game", "getCNYSingleDamageRank", new
            {
                res = new
                {
                    nowTs = state.Now, ownRank = ranked.IndexOf(s.User) + 1, ownScore = s.User.CnyDayDamage,
                    nowRanks = ranked.Select(x => new { un = x.Name, score = x.CnyDayDamage }),
                    ysRanks = CnyRanked(x => x.CnyYesterdayDamage).Take(10).Select(x => new { un = x.Name, score = x.CnyYesterdayDamage }),
                    everydaySuperRewardForClientShow = Enumerable.Range(1, 10).Select(i => new { name = "user:chip", count = 200000 / i }),
                },
            });
        }

        // ---- lucky strike, eggs, peaches, baicaishen (answered to Lua) ----

        /// <summary>second_anniversary_lottery {type 1 free once a day, 2 for 20 conch}: a reward
        /// rolled from the table; every 10 draws open a lock box (res_code 1: conch short, 2: free
        /// draw used, -2: bad type).</summary>
        void LuckyStrike(Session s, JObject p)
        {
            User u = s.User;
            int type = (int?)p["type"] ?? 0;
            string freeKey = "strike_free_" + state.Today;
            int code = type == 1 ? (u.Counter(freeKey) > 0 ? 2 : 0) : type == 2 ? (Pay(u, Reward.Conch(20)) ? 0 : 1) : -2;
            JArray rewards = new JArray();
            if (code == 0)
            {
                if (type == 1) u.Bump(freeKey);
                u.Bump("strike_draws");
                var table = new[] { Reward.Chip(20000), Reward.Diamond(5), Reward.Item(Catalog.Laser1, 1), Reward.Item(13110, 1) };
                rewards = Give(u, new[] { table[u.Rng.Next(table.Length)] });
            }
            Reply(s, "game", "second_anniversary_lottery", new { res_code = code, type, draws = u.Counter("strike_draws"), rewards });
        }

        void LuckyStrikeBox(Session s, JObject p)
        {
            User u = s.User;
            int index = (int?)p["index"] ?? 0;
            string key = "strike_box_" + index;
            int code = index < 1 || index > 3 ? 1 : u.Counter("strike_draws") < 10 * index ? 2 : u.Counter(key) > 0 ? 3 : 0;
            JArray rewards = new JArray();
            if (code == 0)
            {
                u.Bump(key);
                rewards = Give(u, new[] { Reward.Chip(100000L * index) });
            }
            Reply(s, "game", "second_anniversary_lottery_lock_box_reward", new { code, index, rewards });
        }

        /// <summary>second_anniversary_buy_egg {buyCount}: 10 conch an egg, each egg gives a raw
        /// crystal (code 1: bad count, 2: conch short).</summary>
        void BuyEgg(Session s, JObject p)
        {
            User u = s.User;
            int n = (int?)p["buyCount"] ?? 0;
            int code = n < 1 || n > 100 ? 1 : !Pay(u, Reward.Conch(10L * n)) ? 2 : 0;
            if (code == 0) Add(u, "item:" + Catalog.RawCrystal, n);
            Reply(s, "game", "second_anniversary_buy_egg", new { code, res = new { eggCount = u.Bump("eggs", code == 0 ? n : 0), rewards = new JObject { [(Catalog.RawCrystal - 10000).ToString()] = code == 0 ? n : 0 } } });
        }

        void BuyPeach(Session s, JObject p)
        {
            User u = s.User;
            int n = (int?)p["count"] ?? 0;
            int code = n < 1 || n > 100 ? 1 : !Pay(u, Reward.Conch(10L * n)) ? 2 : 0;
            Reply(s, "game", "disturb_sky_buy_peach", new { code, count = n, peaches = u.Bump("peaches", code == 0 ? n : 0) });
        }

        /// <summary>baicaishen_put_in {is_free, put_in_indexs}: 10000 chip a slot (one free bet a
        /// day); one of six slots wins, paying 5× its bet (code 1: no slot, 2: free bet used, 3:
        /// gold short).</summary>
        void Baicaishen(Session s, JObject p)
        {
            User u = s.User;
            var slots = (p["put_in_indexs"] as JArray)?.Select(t => (int)t).Where(i => i >= 0 && i < 6).Distinct().ToList() ?? new List<int>();
            bool free = (bool?)p["is_free"] ?? false;
            string freeKey = "baicaishen_free_" + state.Today;
            int code = slots.Count == 0 ? 1 : free ? (u.Counter(freeKey) > 0 ? 2 : 0) : (Pay(u, Reward.Chip(10000L * slots.Count)) ? 0 : 3);
            int win = -1;
            long gain = 0;
            if (code == 0)
            {
                if (free) u.Bump(freeKey);
                win = u.Rng.Next(6);
                gain = slots.Contains(win) ? 50000 : 0;
                Add(u, "user:chip", gain);
            }
            Reply(s, "game", "baicaishen_put_in", new { code, win_index = win, gain, put_in_indexs = slots });
        }

        // ---- theme tasks and exchange ----

        const int ThemeToken = 13801;

        void ThemeRemind(Session s, JObject p)
        {
            int id = (int?)p["theme_exchange_id"] ?? 0;
            bool on = (bool?)p["isOn"] ?? false;
            s.User.Counters["theme_remind_" + id] = on ? 1 : 0;
            Reply(s, "activity_fish", "theme_set_moduletip", new { code = 0, theme_exchange_id = id, isOn = on });
        }

        /// <summary>theme_get_task_reward {theme_task_id k}: done after 100×k catches; pays k theme
        /// tokens (code 1: not done, 2: taken).</summary>
        void ThemeTask(Session s, JObject p)
        {
            User u = s.User;
            int k = (int?)p["theme_task_id"] ?? 0;
            int code = k < 1 || u.Counter("theme_catch") < 100 * k ? 1 : u.Counter("theme_task_" + k) > 0 ? 2 : 0;
            JArray rewards = new JArray();
            if (code == 0)
            {
                u.Bump("theme_task_" + k);
                rewards = Give(u, new[] { Reward.Item(ThemeToken, k) });
            }
            Reply(s, "activity_fish", "theme_get_task_reward", new { code, theme_task_id = k, rewards });
        }

        /// <summary>theme_exchange_reward {theme_exchange_id k}: 10×k tokens for 50000×k chip (code 1:
        /// tokens short).</summary>
        void ThemeExchange(Session s, JObject p)
        {
            User u = s.User;
            int k = Math.Max(1, (int?)p["theme_exchange_id"] ?? 1);
            bool ok = Pay(u, Reward.Item(ThemeToken, 10 * k));
            JArray rewards = ok ? Give(u, new[] { Reward.Chip(50000L * k) }) : new JArray();
            Reply(s, "activity_fish", "theme_exchange_reward", new { code = ok ? 0 : 1, theme_exchange_id = k, rewards });
        }
    }
}
