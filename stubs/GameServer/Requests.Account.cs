// Part of the game server stand-in (not the real server): login, profile, session upkeep, lobby
// configs, real-name rewards, relief, share and rating.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Requests
    {
        void AddAccount()
        {
            On("bind_user", Login);
            On("user_info", (s, p) => UserInfo(s));
            On("game/data", (s, p) => GameData(s));
            On("update_notify", UpdateNotify);
            On("menu/list", (s, p) => Reply(s, "menu", "list", new { menus = state.Menus }));
            On("game/get_game_config", GameConfig);
            On("user/hallNotice", HallNotice);
            On("user/setName", SetName);
            On("user/freeSetName", (s, p) => Reply(s, "user", "freeSetName", new { code = s.User.Renames == 0 ? 0 : 1 }));
            On("user/setSex", SetSex);
            On("user/setPurl", SetPurl);
            On("user/fishExCode", ExchangeCode);
            On("module_tip/report", ModuleTipReport);
            On("game/update_lottery_types", (s, p) => Reply(s, "game", "update_lottery_types", new { openType = state.LotteryType }));
            On("game/new_activity", (s, p) => NewActivity(s));
            On("game/certificationReward", CertificationReward);
            On("game/bindPhoneReward", BindPhoneReward);
            On("fish_benefits/yesterday_send", LoginBenefit);
            On("get_share_info/get", ShareInfo);
            On("game/five_star_praise", Praise);
            On("game/get_tu_cao_url", (s, p) => Reply(s, "game", "get_tu_cao_url", new { code = 0, res = new { url = state.RatingUrl } }));
            On("game/reward_tu_cao", RatingReward);
        }

        /// <summary>bind_user {token}: loads or makes the player, then pushes what the client
        /// needs to finish its login: user_info, game_data, item_list, room_list, the red dots,
        /// the open activities, the hatch tables and, while the achievements are open, game_achievement_open.</summary>
        void Login(Session s, JObject p)
        {
            string token = (string)p["token"];
            if (string.IsNullOrEmpty(token))
            {
                Console.Error.WriteLine("GameServer: socket: bind_user without a token");
                return;
            }
            s.User = state.Login(token);
            state.Online[s.User.UserId] = s;
            s.User.FirstLoginToday = s.User.LoginDay != state.Today;
            s.User.LoginDay = state.Today;
            if (s.User.FirstLoginToday) Quest(s.User, "5", 1);
            Console.WriteLine("GameServer: socket: user " + s.User.UserId + " logged in");
            UserInfo(s);
            // Before the game data, on which the client goes to the lobby: the lobby opens a
            // pending wheel result only if it is known by then.
            WheelPush(s);
            GameData(s);
            ItemList(s);
            RoomList(s);
            ModuleTips(s, "update");
            NewActivity(s);
            HatchStatic(s);
            if (state.AchievementOpen) Reply(s, "game", "achievement_open", null);
        }

        /// <summary>At the day's first lobby, a VIP player under Catalog.VipChipFloor a level, raised
        /// by the artifact bonus (ArtifactAddition percent), is filled up to it: vip_addChipTo
        /// {toNum, artifactToNum}, before the flap-face push on which the lobby shows it.</summary>
        void VipTopUp(Session s)
        {
            User u = s.User;
            long floor = Catalog.VipChipFloor * u.Vip, artifact = floor * ArtifactAddition(u) / 100;
            if (u.Vip == 0 || u.Gold >= floor + artifact) return;
            Add(u, "user:chip", floor + artifact - u.Gold);
            Reply(s, "vip", "addChipTo", new { toNum = u.Gold, artifactToNum = artifact });
            UserInfo(s);
        }

        /// <summary>user_info: wallet, level and VIP; the VIP progress (vipExp of vipExpNext) in
        /// tenths of a yuan recharged, which the shops show divided by 10.</summary>
        void UserInfo(Session s)
        {
            User u = s.User;
            int next = Catalog.VipYuan.FirstOrDefault(y => y > u.RechargeTotal);
            Reply(s, "user_info", null, new
            {
                udata = new
                {
                    name = u.Name, sex = u.Sex, purl = u.Purl, chip = u.Gold, diamond = u.Diamond, conch = u.Conch,
                    charm = 0, exp = u.Exp, level = u.Level, vipLevel = u.Vip, vipExp = u.RechargeTotal * 10, vipExpNext = next * 10,
                },
            });
        }

        /// <summary>game_data, once as the fish game's (28) and once as the hall's (9999), which
        /// adds the lobby popup flags: the first login of the day, and the notice to open. The
        /// shop switches and the festival check-in are the hall's (State).</summary>
        void GameData(Session s, bool hallOnly = false)
        {
            User u = s.User;
            int firstCharge = Bought(u, Catalog.FindProduct(Catalog.FirstCharge));
            var gdata = JObject.FromObject(new
            {
                exp = u.Exp, level = u.Level, new_exp = u.Exp, new_level = u.Level, new_total_exp = u.Exp,
                gunCrgId = u.GunCrgId, gunLevel = u.WeaponId, nowServerTime = state.Clock(),
                memCard = u.MemCardDays, checkIn = CheckedToday(u) ? 1 : 0, achievement_open = state.AchievementOpen, auto_fire_end_ts = AutoFireEnd(u), dressWing = u.DressWing,
                rareGunIds = u.RareGuns.Keys.Select(int.Parse), rareGunLevelInfo = u.RareGuns,
                sell_items = Catalog.SellPrices.ToDictionary(kv => kv.Key.ToString(), kv => kv.Value),
                artifact = u.Artifacts.Where(kv => kv.Value > 0).Select(kv => kv.Key.ToString()),
                artifact_detail = u.Artifacts.ToDictionary(kv => kv.Key.ToString(), kv => kv.Value),
                firstRecharge = new { isFirstRecharged = u.RechargeTotal > 0, reward = 0 },
                penny = firstCharge > 0 ? 1 : 0, firstRechargeBuyTimes = firstCharge, penny_type = state.PennyType,
                luck_roulette_pids = u.WheelOpen ? Catalog.Products.Where(pr => pr.Type == Catalog.Chip).Select(pr => pr.Id) : Enumerable.Empty<string>(),
                certificationStatus = u.Verified, isNewStoreOpen = state.NewStoreOpen, isNewRechargeOpen = state.NewRechargeOpen,
                isNewWeaponForgeOpen = 1, activityCheckin = state.ActivityCheckin,
                laserSaleStatus = true, canChatWithFriends = true, isShowGrowUPFund = !u.GrowthFund,
                lotteryFishNum = u.LotteryFish, lotteryPool = u.LotteryPool,
                is_need_new_user_guide = u.Exp == 0 ? 1 : 0, isNeedNewUserGuide = u.Exp == 0,
                userGuideStep = GuideMission(u),
                newUser3GiftDays = (int)Math.Max(0, 3 - (state.Today - u.CreatedDay)),
            });
            if (state.NewRechargeOpen)
                gdata["newRechargeGiftInfo"] = JObject.FromObject(new
                {
                    end_ts = (u.CreatedDay + Catalog.NewerGiftDays) * 86400,
                    res = Catalog.NewerGifts.ToDictionary(g => g.id, g => new { buy_count = Bought(u, Catalog.FindProduct(g.id)), g.wing }),
                });
            if (!hallOnly) Reply(s, "game", "data", new { gdata });
            var hall = (JObject)gdata.DeepClone();
            hall["fishFirst"] = u.FirstLoginToday ? 1 : 0;
            hall["autoHallNotice"] = string.IsNullOrEmpty(state.HallNotice) ? 0 : 1;
            Reply(s, "game", "data", new { gdata = hall }, state.HallGameId);
        }

        /// <summary>user/hallNotice (the lobby asks it on each entry): the notice, the hall's game
        /// data again (the client reads its popup flags in the lobby; the first login of the day
        /// counts for the first lobby only), then the flap-face push that starts the lobby's
        /// start-up popups.</summary>
        void HallNotice(Session s, JObject p)
        {
            Reply(s, "user", "hallNotice", new { notice = state.HallNotice });
            GameData(s, true);
            if (s.User.FirstLoginToday) VipTopUp(s);
            s.User.FirstLoginToday = false;
            Reply(s, "game", "flap_your_face", new { state = state.FlapNotices.Count > 0, notice_list = state.FlapNotices });
        }

        // ---- profile ----

        /// <summary>user/setName {name}: the first rename is free, later ones cost diamonds (code 1
        /// empty, 2 too long or a reserved word, 3 not enough diamonds, 4 the same name).</summary>
        void SetName(Session s, JObject p)
        {
            User u = s.User;
            string name = ((string)p["name"] ?? "").Trim();
            bool free = u.Renames == 0;
            int code = name.Length == 0 ? 1
                : name.Length > Catalog.NameMaxLength || Catalog.ReservedNames.Any(w => name.Contains(w)) ? 2
                : name == u.Name ? 4
                : !free && !Pay(u, Reward.Diamond(Catalog.RenameDiamond)) ? 3 : 0;
            if (code == 0)
            {
                u.Name = name;
                u.Renames++;
            }
            Reply(s, "user", "setName", new { code, name = u.Name, isFree = free });
        }

        /// <summary>user/setSex {sex 1 male, 2 female} (code 1: neither).</summary>
        void SetSex(Session s, JObject p)
        {
            int sex = (int?)p["sex"] ?? 0;
            int code = sex == 1 || sex == 2 ? 0 : 1;
            if (code == 0) s.User.Sex = sex;
            Reply(s, "user", "setSex", new { code, sex = s.User.Sex });
        }

        /// <summary>user/setPurl {purl} (code 1: empty).</summary>
        void SetPurl(Session s, JObject p)
        {
            string purl = (string)p["purl"] ?? "";
            int code = purl.Length > 0 ? 0 : 1;
            if (code == 0) s.User.Purl = purl;
            Reply(s, "user", "setPurl", new { code, purl = s.User.Purl });
        }

        /// <summary>user/fishExCode {code}: a code of the catalog pays its gifts once per player
        /// (code 1: no such code, 2: already used).</summary>
        void ExchangeCode(Session s, JObject p)
        {
            User u = s.User;
            string key = ((string)p["code"] ?? "").Trim().ToUpperInvariant();
            int code = !Catalog.ExchangeCodes.TryGetValue(key, out Reward[] gifts) ? 1 : u.UsedCodes.Contains(key) ? 2 : 0;
            JArray giftItems = new JArray();
            if (code == 0)
            {
                u.UsedCodes.Add(key);
                giftItems = Give(u, gifts);
            }
            Reply(s, "user", "fishExCode", new { code, giftItems });
        }

        /// <summary>room_list: the fishing rooms and the arenas.</summary>
        void RoomList(Session s)
        {
            var rooms = state.Rooms.Concat(state.Arenas).Select(r => new { roomId = r.RoomId, roomName = r.Name, minGold = r.MinGold, minWeapon = r.MinWeapon });
            Reply(s, "room", "list", new { rooms });
        }

        /// <summary>update_notify: what changed since the last ask ("udata", "gdata", "item",
        /// "message"); the client asks again for each.</summary>
        void UpdateNotify(Session s, JObject p)
        {
            Reply(s, "update_notify", null, new { changes = s.User.Changes.ToArray() });
            s.User.Changes.Clear();
        }

        void GameConfig(Session s, JObject p)
        {
            string type = (string)p["configType"] ?? "";
            var r = new JObject { ["configType"] = type };
            switch (type)
            {
                case "vip_desc": r["configs"] = JObject.FromObject(state.VipDesc); break;
                case "display_gun_crg": r["guns"] = new JArray(state.DisplayGuns); break;
                case "display_wing": r["wings"] = new JArray(Catalog.Wings); break;
                case "big_nian": r["nianRewards"] = List(Catalog.NianRewards); break;
            }
            Reply(s, "game", "get_game_config", r);
        }

        /// <summary>The counts of the red dots each player was last sent, by user id.</summary>
        readonly Dictionary<int, string> tipsSent = new Dictionary<int, string>();

        /// <summary>The module red dots' counts, under the names the client reads: things waiting
        /// (mail, check-in, daily boxes, ripe eggs).</summary>
        (string name, int count)[] TipCounts(User u)
        {
            long now = state.Now;
            return new (string name, int count)[]
            {
                ("message", u.Mails.Count(m => !m.Read || (!m.Received && m.Assets.Length > 0))),
                ("checkin", CheckedToday(u) ? 0 : 1),
                ("dailyTask", QuestBoxesReady(u)),
                ("egg_collect", u.Pits.Values.Count(pit => pit.Egg > 0 && now >= pit.Start + pit.Seconds)),
            };
        }

        /// <summary>The module red dots (TipCounts); report stays true until the module was
        /// reported seen.</summary>
        void ModuleTips(Session s, string action)
        {
            User u = s.User;
            var counts = TipCounts(u);
            tipsSent[u.UserId] = string.Join(",", counts.Select(c => c.count));
            var notifyList = counts.Select(c => new { name = c.name, type = 1, count = c.count, report = c.count > 0 && !u.TipsSeen.Contains(c.name) });
            Reply(s, "module_tip", action, new { notifyList });
        }

        /// <summary>After a request and each second: module_tip_update once a dot's count has
        /// changed from what the player was last sent (a check-in, a mail's gift, an egg ripe).</summary>
        void TipsDue(Session s)
        {
            if (tipsSent.TryGetValue(s.User.UserId, out string sent) && sent != string.Join(",", TipCounts(s.User).Select(c => c.count)))
                ModuleTips(s, "update");
        }

        void ModuleTipReport(Session s, JObject p)
        {
            string module = (string)p["module"];
            if (!string.IsNullOrEmpty(module)) s.User.TipsSeen.Add(module);
            ModuleTips(s, "report");
        }

        void NewActivity(Session s) => Reply(s, "new_activity", "update", new { openNewAct = state.Activities });

        /// <summary>certificationReward: the client reports the SDK's real-name check passed
        /// (optional "age" or "idCard" give the age); the first report pays the reward.</summary>
        void CertificationReward(Session s, JObject p)
        {
            User u = s.User;
            u.Verified = true;
            int age = (int?)p["age"] ?? AgeOf((string)p["idCard"]);
            if (age >= 0) u.Age = age;
            Changed(u, "gdata");
            if (u.CertRewarded)
            {
                Reply(s, "game", "certificationReward", new { code = 1, giftItems = new JArray() });
                return;
            }
            u.CertRewarded = true;
            Reply(s, "game", "certificationReward", new { code = 0, giftItems = Give(u, new[] { Reward.Chip(10000), Reward.Diamond(10) }) });
        }

        /// <summary>bindPhoneReward: paid once, to a verified player.</summary>
        void BindPhoneReward(Session s, JObject p)
        {
            User u = s.User;
            if (!u.Verified || u.PhoneRewarded)
            {
                Reply(s, "game", "bindPhoneReward", new { code = u.Verified ? 1 : 2, giftItems = new JArray() });
                return;
            }
            u.PhoneRewarded = true;
            Reply(s, "game", "bindPhoneReward", new { code = 0, giftItems = Give(u, new[] { Reward.Chip(5000) }) });
        }

        /// <summary>Age on today from a 15- or 18-digit ID number; -1 when there is none.</summary>
        int AgeOf(string idCard)
        {
            if (idCard == null || (idCard.Length != 15 && idCard.Length != 18)) return -1;
            string birth = idCard.Length == 15 ? "19" + idCard.Substring(6, 6) : idCard.Substring(6, 8);
            if (!DateTime.TryParseExact(birth, "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out DateTime born)) return -1;
            DateTime today = DateTimeOffset.FromUnixTimeSeconds(state.Now).UtcDateTime;
            int age = today.Year - born.Year;
            return today < born.AddYears(age) ? age - 1 : age;
        }

        /// <summary>fish_benefits_yesterday_send (the lobby asks on entry): a relief that fell due
        /// while the player was away (ReliefDue pays the others); chip 0 when none.</summary>
        void LoginBenefit(Session s, JObject p)
        {
            User u = s.User;
            long chip = 0;
            if (u.ReliefAt > 0 && u.ReliefAt <= state.Clock())
            {
                u.ReliefAt = 0;
                chip = Relief(u);
            }
            Reply(s, "fish_benefits", "yesterday_send", new { chip });
        }

        long Relief(User u)
        {
            if (u.Gold >= Catalog.BankruptLine || ReliefsLeft(u) == 0) return 0;
            u.BenefitUsed++;
            long chip = ReliefChip(u);
            Add(u, "user:chip", chip);
            return chip;
        }

        int ReliefsLeft(User u)
        {
            if (u.BenefitDay != state.Today) { u.BenefitDay = state.Today; u.BenefitUsed = 0; }
            return Catalog.BenefitTimes - u.BenefitUsed;
        }

        static long ReliefChip(User u) => Catalog.BenefitChip + 1000L * u.Vip;

        /// <summary>On sitting and after a shot: gold under the room's lowest bet makes the player
        /// bankrupt (once until it has that gold again): bkrpt to the table; a relief counts down
        /// (fish_benefits_countdown) while the day's reliefs last, else fish_benefits_useup; the
        /// dole gifts are offered (game_discount_gift_bkrpt).</summary>
        void CheckBankrupt(Session s, Table t)
        {
            User u = s.User;
            bool broke = u.Gold < Catalog.WeaponMultiple(t.Room.MinWeapon);
            if (!broke || u.Bankrupt)
            {
                u.Bankrupt = broke;
                return;
            }
            u.Bankrupt = true;
            Broadcast(t, "bkrpt", null, Body(u, new { seatId = u.SeatId }));
            int left = ReliefsLeft(u);
            if (left > 0 && u.Gold < Catalog.BankruptLine)
            {
                u.ReliefAt = state.Clock() + Catalog.ReliefSeconds;
                Reply(s, "fish_benefits", "countdown", new { senconds = (int)Catalog.ReliefSeconds, sendChips = ReliefChip(u), leftTimes = left });
            }
            else Reply(s, "fish_benefits", "useup", null);
            DoleInfo(s, "game");
        }

        /// <summary>A relief counting down is due (Tick): fish_benefits_get with its chip, then
        /// fish_benefits_timesLeft; nothing when the player has gold again.</summary>
        void ReliefDue(User u)
        {
            if (u.ReliefAt == 0 || u.ReliefAt > state.Clock()) return;
            u.ReliefAt = 0;
            long chip = Relief(u);
            if (chip == 0) return;
            Push(u, "fish_benefits", "get", Body(u, new { reason = 0, chip }));
            Push(u, "fish_benefits", "timesLeft", Body(u, new { left = ReliefsLeft(u) }));
            Flush(u);
        }

        /// <summary>get_share_info_get: what to share (the boss multiple for a boss share); the
        /// day's first share is rewarded (get_share_info_share_complete_reward, code 1 after).</summary>
        void ShareInfo(Session s, JObject p)
        {
            string shareType = (string)p["shareType"] ?? "";
            int bossId = (int?)p["bossId"] ?? 0;
            int multiple = Catalog.Fish.TryGetValue(bossId, out FishKind k) ? k.Multiple : 0;
            Reply(s, "get_share_info", "get", new
            {
                code = 0, shareType, from = p["from"], bossId, multiple,
                title = "捕鱼达人", url = "http://127.0.0.1/share?u=" + s.User.UserId,
            });
            bool first = s.User.Bump("share_" + state.Today) == 1;
            Reply(s, "get_share_info", "share_complete_reward", new { code = first ? 0 : 1, giftItems = first ? Give(s.User, Catalog.ShareReward) : new JArray() });
        }

        /// <summary>five_star_praise {type 1 rating, 2 feedback}: counted; answered with game_tu_cao.</summary>
        void Praise(Session s, JObject p)
        {
            s.User.Feedbacks++;
            Reply(s, "game", "tu_cao", new { type = (int?)p["type"] ?? 1, count = s.User.Feedbacks });
        }

        void RatingReward(Session s, JObject p)
        {
            User u = s.User;
            if (u.RatingRewarded)
            {
                Reply(s, "game", "reward_tu_cao", new { code = 1, reward_chip = 0 });
                return;
            }
            u.RatingRewarded = true;
            Add(u, "user:chip", state.RatingChip);
            Reply(s, "game", "reward_tu_cao", new { code = 0, reward_chip = state.RatingChip });
        }
    }
}
