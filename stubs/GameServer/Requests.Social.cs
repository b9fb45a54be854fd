// Part of the game server stand-in (not the real server): mail, monthly check-in, daily quests
// the newbie 3-day gift, the push gift and the achievements.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Requests
    {
        void AddSocial()
        {
            On("message/list", (s, p) => MailList(s, "list"));
            On("message/read", MailRead);
            On("message/receive", MailReceive);
            On("month_checkin_fish/update_new", (s, p) => CheckinInfo(s));
            On("month_checkin_fish/checkin_new", Checkin);
            On("daily_quest/update", (s, p) => QuestInfo(s));
            On("daily_quest/reward", QuestReward);
            On("game/get_new_user_3day_gift_info", (s, p) => ThreeDayInfo(s));
            On("game/get_new_user_3day_gift_reward", ThreeDayReward);
            On("game/get_new_user_3day_gift_leds", ThreeDayLeds);
            On("game/push_gift_info", (s, p) => PushGiftInfo(s));
            On("game/get_push_gift_reward", PushGiftReward);
            On("game/get_achievement_info_new", (s, p) => AchievementInfo(s));
        }

        // ---- mail ----

        void MailList(Session s, string action)
        {
            User u = s.User;
            var msgs = u.Mails.Select(m =>
            {
                var o = JObject.FromObject(new
                {
                    id = m.Id, time = DateTimeOffset.FromUnixTimeSeconds(m.Time).ToString("yyyy-MM-dd HH:mm"), text = m.Text,
                    gameid = state.GameId, from = m.From, isRead = m.Read ? 1 : 0, isReceived = m.Received ? 1 : 0,
                });
                if (m.Assets.Length > 0)
                    o["attachment"] = JObject.FromObject(new
                    {
                        typeid = "reward", eventid = "", eventparam = 0, create_time = m.Time, is_present = false,
                        assets = m.Assets.Select(a => new { itemId = a.Name, count = a.Count }),
                    });
                return o;
            });
            int readid = u.Mails.Where(m => m.Read).Select(m => m.Id).DefaultIfEmpty(0).Max();
            Reply(s, "message", action, new
            {
                typeid = 1, code = 0, msgCnt = u.Mails.Count, recvCnt = u.Mails.Count(m => m.Received), readid, msgs,
            });
        }

        Mail FindMail(Session s, JObject p)
        {
            int id = (int?)p["msgId"] ?? (int?)p["id"] ?? 0;
            return s.User.Mails.Find(m => m.Id == id);
        }

        /// <summary>message/read {msgId}: marks it read; answered with the whole list (code 1: no
        /// such mail).</summary>
        void MailRead(Session s, JObject p)
        {
            Mail m = FindMail(s, p);
            if (m == null)
            {
                Reply(s, "message", "read", new { typeid = 1, code = 1, msgs = new JArray() });
                return;
            }
            m.Read = true;
            MailList(s, "read");
        }

        /// <summary>message/receive {msgId}: gives the attachment once (code 1: no such mail, 2:
        /// nothing to receive).</summary>
        void MailReceive(Session s, JObject p)
        {
            Mail m = FindMail(s, p);
            int code = m == null ? 1 : m.Received || m.Assets.Length == 0 ? 2 : 0;
            var rewards = new JObject();
            if (code == 0)
            {
                m.Received = m.Read = true;
                Give(s.User, m.Assets);
                foreach (Reward r in m.Assets) rewards[r.Name] = ((long?)rewards[r.Name] ?? 0) + r.Count;
                Changed(s.User, "message");
            }
            Reply(s, "message", "receive", new { code, msgId = m?.Id ?? 0, rewards });
        }

        // ---- monthly check-in ----

        bool CheckedToday(User u)
        {
            if (u.CheckinMonth != state.Month) { u.CheckinMonth = state.Month; u.CheckinDays.Clear(); }
            return u.CheckinDays.Contains(DayOfMonth);
        }

        int DayOfMonth => DateTimeOffset.FromUnixTimeSeconds(state.Now).Day;

        void CheckinInfo(Session s)
        {
            User u = s.User;
            bool done = CheckedToday(u);
            Reply(s, "month_checkin_fish", "update_new", new
            {
                code = 0, month = u.CheckinMonth, today = DayOfMonth, checkedToday = done ? 1 : 0, days = u.CheckinDays,
                count = u.CheckinDays.Count, nextRewards = List(Catalog.CheckinReward(u.CheckinDays.Count + (done ? 0 : 1))),
            });
        }

        /// <summary>checkin_new: checks today in (code 1: already done); the reward grows with the
        /// days checked in this month.</summary>
        void Checkin(Session s, JObject p)
        {
            User u = s.User;
            if (CheckedToday(u))
            {
                Reply(s, "month_checkin_fish", "checkin_new", new { code = 1, count = u.CheckinDays.Count });
                return;
            }
            u.CheckinDays.Add(DayOfMonth);
            var rewards = Give(u, Catalog.CheckinReward(u.CheckinDays.Count));
            Reply(s, "month_checkin_fish", "checkin_new", new { code = 0, day = DayOfMonth, count = u.CheckinDays.Count, rewards });
        }

        // ---- daily quests ----

        void QuestDay(User u)
        {
            if (u.QuestDay == state.Today) return;
            u.QuestDay = state.Today;
            u.Quests.Clear();
            u.QuestBoxes.Clear();
        }

        /// <summary>Counts progress on a daily quest, as its text (string_quest_1..5) says: "1" gold
        /// gained, "2" fish caught, "3" skills used, "4" lottery draws, "5" logins.</summary>
        void Quest(User u, string id, int n)
        {
            QuestDay(u);
            u.Quests[id] = (u.Quests.TryGetValue(id, out int v) ? v : 0) + n;
        }

        int QuestValue(User u)
        {
            QuestDay(u);
            return Catalog.Quests.Where(q => u.Quests.TryGetValue(q.id, out int v) && v >= q.goal).Sum(q => q.value);
        }

        int QuestBoxesReady(User u)
        {
            int value = QuestValue(u);
            return Enumerable.Range(1, 5).Count(b => value >= 20 * b && !u.QuestBoxes.Contains(b));
        }

        void QuestInfo(Session s)
        {
            User u = s.User;
            int totalValue = QuestValue(u);
            var list = Catalog.Quests.Select(q => new { Id = q.id, v = u.Quests.TryGetValue(q.id, out int v) ? v : 0 });
            Reply(s, "daily_quest", "update", new { totalValue, list, gotReward = u.QuestBoxes });
        }

        /// <summary>daily_quest/reward {position_id 1..5}: opens a box whose active value is reached
        /// (code 1: not reached, 2: already opened).</summary>
        void QuestReward(Session s, JObject p)
        {
            User u = s.User;
            int box = (int?)p["position_id"] ?? (int?)p["index"] ?? 0;
            int code = box < 1 || box > 5 || QuestValue(u) < 20 * box ? 1 : u.QuestBoxes.Contains(box) ? 2 : 0;
            JArray gifts = new JArray();
            if (code == 0)
            {
                u.QuestBoxes.Add(box);
                gifts = Give(u, Catalog.QuestBox(box));
            }
            Reply(s, "daily_quest", "reward", new { code, rewardLevel = box, position_id = box, gotReward = u.QuestBoxes, gifts });
        }

        // ---- newbie 3-day gift ----

        int NewbieDay(User u) => (int)(state.Today - u.CreatedDay);

        Reward[] ThreeDayGift(int day) => new[] { Reward.Chip(50000L * (day + 1)), Reward.Item(13104, day + 1) };

        /// <summary>Open for the first three days after the account was made (code 1 after).</summary>
        void ThreeDayInfo(Session s)
        {
            User u = s.User;
            int day = NewbieDay(u);
            if (day > 2)
            {
                Reply(s, "game", "get_new_user_3day_gift_info", new { code = 1 });
                return;
            }
            Reply(s, "game", "get_new_user_3day_gift_info", new
            {
                code = 0, show_type = 0, reward_day = day, today_state = u.ThreeDayTaken.Contains(day) ? 1 : 0,
                rewards = List(ThreeDayGift(day)),
            });
        }

        void ThreeDayReward(Session s, JObject p)
        {
            User u = s.User;
            int day = NewbieDay(u);
            if (day > 2 || u.ThreeDayTaken.Contains(day))
            {
                Reply(s, "game", "get_new_user_3day_gift_reward", new { code = day > 2 ? 1 : 2 });
                return;
            }
            u.ThreeDayTaken.Add(day);
            Reward[] gift = ThreeDayGift(day);
            state.ThreeDayLeds.Add((u.Name, (gift[0].Count / 10000) + "万金币"));
            Reply(s, "game", "get_new_user_3day_gift_reward", new { code = 0, reward_day = day, rewards = Give(u, gift) });
        }

        /// <summary>The last ten claims of anyone, newest first.</summary>
        void ThreeDayLeds(Session s, JObject p)
        {
            var msgs = state.ThreeDayLeds.AsEnumerable().Reverse().Take(10)
                .Select(l => new { show_type = 2, user_name = l.name, reward_name = l.reward });
            Reply(s, "game", "get_new_user_3day_gift_leds", new { msgs });
        }

        // ---- push gift ----

        /// <summary>Weeks start on Monday (unix day 0 was a Thursday).</summary>
        long Week => (state.Today + 3) / 7;

        void PushGiftInfo(Session s)
        {
            User u = s.User;
            Reply(s, "game", "push_gift_info", new { code = 0, is_push_open = u.PushOpen, is_get = u.PushGiftWeek == Week });
        }

        /// <summary>get_push_gift_reward: once a week while push is on (code 1: push off, 2: taken
        /// this week).</summary>
        void PushGiftReward(Session s, JObject p)
        {
            User u = s.User;
            int code = !u.PushOpen ? 1 : u.PushGiftWeek == Week ? 2 : 0;
            JArray rewards = new JArray();
            if (code == 0)
            {
                u.PushGiftWeek = Week;
                rewards = Give(u, Catalog.PushGift);
            }
            Reply(s, "game", "get_push_gift_reward", new { code, rewards });
        }

        // ---- achievements ----

        /// <summary>Counts a fish caught; a newly reached achievement is pushed (get_achievement_detail)
        /// while the system is open.</summary>
        void CountCatch(User u)
        {
            u.FishCaught++;
            foreach (var a in Catalog.Achievements.Where(a => u.FishCaught >= a.goal && !u.Achieved.ContainsKey(a.id)))
            {
                u.Achieved[a.id] = state.Now;
                if (!state.AchievementOpen) continue;
                var ret = new { main_id = 1, sub_id = 1, active_achievement_id = long.Parse(a.id), achievement_point = a.point, title = "string_chengjiu_" + a.id, icon = "achievement_" + a.id };
                Push(u, "game", "get_achievement_detail", Body(u, new { ret }));
            }
        }

        /// <summary>An achievement as the client's positional row: id, points, title, progress,
        /// goal, icon, state (1 done), description, date done, times done, reward item, sub id.</summary>
        JArray AchievementRow(User u, (string id, int goal, int point, int itemId) a)
        {
            bool done = u.Achieved.TryGetValue(a.id, out long time);
            string date = done ? DateTimeOffset.FromUnixTimeSeconds(time).ToString("yyyy-MM-dd HH:mm:ss") : "";
            return new JArray(a.id, a.point.ToString(), "string_chengjiu_" + a.id, Math.Min(u.FishCaught, a.goal).ToString(), a.goal.ToString(),
                "achievement_" + a.id, done ? "1" : "0", "string_chengjiu_" + a.id + "_miaoshu", date, done ? "1" : "0", a.itemId.ToString(), "1");
        }

        /// <summary>get_achievement_info_new: the one chain (main 1, sub 1) from the fish caught; the
        /// active one is the first not reached, the legend the last reached.</summary>
        void AchievementInfo(Session s)
        {
            User u = s.User;
            var all = Catalog.Achievements;
            var reached = all.Where(a => u.Achieved.ContainsKey(a.id)).ToList();
            var active = all.FirstOrDefault(a => !u.Achieved.ContainsKey(a.id));
            if (active.id == null) active = all[all.Length - 1];
            var ret = new JObject
            {
                ["main_id"] = 1, ["active_sub_id"] = 1, ["active_achievement_id"] = long.Parse(active.id),
                ["legend"] = reached.Count > 0 ? AchievementRow(u, reached[reached.Count - 1]) : new JArray(),
                ["main_list"] = new JArray(new JObject
                {
                    ["name"] = "捕鱼成就", ["main_id"] = 1, ["process"] = reached.Count, ["total"] = all.Length, ["achievement_icon"] = "achievement_main_1",
                }),
                ["sub_list"] = new JArray(new JObject { ["name"] = "捕获", ["sub_id"] = 1, ["main_id"] = 1 }),
                ["achievement_list"] = new JArray(all.Select(a => AchievementRow(u, a))),
            };
            Reply(s, "game", "get_achievement_info_new", new { ret });
        }
    }
}
