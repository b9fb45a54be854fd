// Part of the game server stand-in (not the real server): the server's own state.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Everything the stand-in server knows. Plain public fields so later work can add the
    /// logged-in user, gold, bag, table... Lock on <see cref="SyncRoot"/> when a change must be
    /// seen as a whole by the other front (HTTP and socket run on their own threads).
    /// </summary>
    public sealed class State
    {
        public readonly object SyncRoot = new object();

        /// <summary>The newest game (app) version; the client's appVersion is compared with it.</summary>
        public string GameVersion = "5.188.0";

        /// <summary>The version of the resources on the CDN; also written in the manifest.</summary>
        public int ResourceVersion = 1;

        /// <summary>Where a new app can be fetched; sent as "appURL".</summary>
        public string AppUrl = "";

        /// <summary>An appVersion lower than this must install the new app ("forceInstall").</summary>
        public string ForceInstallBelow = "5.0.0";

        /// <summary>The version of the user agreement and privacy policy (agreement/ty/byVersion.json).</summary>
        public string PrivacyVersion = "1";

        /// <summary>Appended to the query text before its MD5 is taken (the "code" parameter).</summary>
        public string SignKey = "fish-local-sign-key";

        /// <summary>The game id the socket replies carry.</summary>
        public int GameId = 28;

        /// <summary>Each item's bag actions by client item id, read from the CDN's config/item.json.</summary>
        public Dictionary<int, string[]> ItemActions = new Dictionary<int, string[]>();

        /// <summary>The players who have logged in on the socket, by sign-in token.</summary>
        public readonly Dictionary<string, User> Users = new Dictionary<string, User>();

        /// <summary>The id given to the next player whose token is not a number.</summary>
        public int NextUserId = 10001;

        /// <summary>Robots seated at each table a player opens (--robots), and the next robot's id.</summary>
        public int Robots;
        public int NextRobotId = 90001;

        /// <summary>The rooms of "room_list".</summary>
        public readonly List<Room> Rooms = new List<Room>
        {
            new Room { RoomId = 28001, Name = "初级场", MinGold = 0, MinWeapon = 2101 },
            new Room { RoomId = 28002, Name = "中级场", MinGold = 10000, MinWeapon = 2110 },
            new Room { RoomId = 28003, Name = "高级场", MinGold = 100000, MinWeapon = 2119 },
            new Room { RoomId = 28005, Name = "大师场", MinGold = 1000000, MinWeapon = 2127 },
            new Room { RoomId = 28006, Name = "至尊场", MinGold = 5000000, MinWeapon = 2136 },
        };

        /// <summary>Seed of every random roll (fish hit points, lotteries, forge): the same seed
        /// gives the same game.</summary>
        public int Seed = 20240101;

        /// <summary>Unix time in seconds; a test may set its own clock.</summary>
        public Func<double> Clock = () => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;

        public long Now => (long)Clock();
        public long Today => Now / 86400;
        public string Month => DateTimeOffset.FromUnixTimeSeconds(Now).ToString("yyyyMM");

        /// <summary>The game id of the hall (lobby-wide) replies.</summary>
        public int HallGameId = 9999;

        /// <summary>The connected players by user id.</summary>
        public readonly Dictionary<int, Session> Online = new Dictionary<int, Session>();

        /// <summary>The open tables by table id.</summary>
        public readonly Dictionary<long, Table> Tables = new Dictionary<long, Table>();
        public long NextTableId = 1;

        /// <summary>The next order number ("store_fish_order_transaction").</summary>
        public long NextOrderId = 1;

        /// <summary>Open activities ("new_activity_update") and lobby menu buttons ("menu_list").</summary>
        public List<string> Activities = new List<string> { "artifact", "peal_present_gift", "monopoly", "theme_task" };
        public List<string> Menus = new List<string> { "btn_help", "btn_code", "btn_setting", "btn_mail", "btn_notice" };

        /// <summary>Game configs ("game_get_game_config").</summary>
        public readonly Dictionary<int, string> VipDesc = new Dictionary<int, string>
        {
            [1] = "VIP1: 救济金+1000", [2] = "VIP2: 可购买核弹", [3] = "VIP3: 可购买狂暴", [4] = "VIP4: 可购买号角",
            [5] = "VIP5: 可购买超级核弹", [6] = "VIP6: 专属炮台", [7] = "VIP7: 专属客服",
        };
        public readonly List<int> DisplayGuns = new List<int> { 1, 2, 3 };

        /// <summary>End of the pearl gift activity (unix seconds; 0 = a week after start-up).</summary>
        public long PearlEnd;

        /// <summary>The rating page opened by "get_tu_cao_url"; the chip the rating pays.</summary>
        public string RatingUrl = "http://127.0.0.1/rating";
        public long RatingChip = 2000;

        /// <summary>Arena rooms ("match_list"): entered with 100000 gold and the 1000x weapon (2136).</summary>
        public readonly List<Room> Arenas = new List<Room>
        {
            new Room { RoomId = 28010, Name = "arena_day", Type = "day", MinGold = 100000, MinWeapon = 2136 },
            new Room { RoomId = 28011, Name = "arena_week", Type = "week", MinGold = 100000, MinWeapon = 2136 },
        };

        /// <summary>Bullets a player gets for an arena match, and the matches played to their end
        /// (a state file may hold earlier ones).</summary>
        public int ArenaBullets = 500;
        public List<ArenaResult> ArenaResults = new List<ArenaResult>();

        /// <summary>Newbie 3-day gift claims by everyone (the LED list), newest last.</summary>
        public readonly List<(string name, string reward)> ThreeDayLeds = new List<(string, string)>();

        /// <summary>The lobby notice ("user_hallNotice"); opened by itself on a player's first
        /// login of the day when there is one.</summary>
        public string HallNotice = "";

        /// <summary>The flap-face notices ("game_flap_your_face" after each hall notice request).</summary>
        public List<string> FlapNotices = new List<string>();

        /// <summary>The hall's switches in the game data: the newer shop (isNewStoreOpen), the newer
        /// first-charge offer (isNewRechargeOpen), the penny offer (penny_type: 0 none, 1 the
        /// one-yuan first charge, 2 the special offer) and the festival check-in (activityCheckin).</summary>
        public bool NewStoreOpen = true, NewRechargeOpen;
        public int PennyType, ActivityCheckin;

        /// <summary>The achievement system switch (game data "achievement_open").</summary>
        public bool AchievementOpen = true;

        /// <summary>The open in-room lottery type ("game_update_lottery_types").</summary>
        public string LotteryType = "";

        public User FindUser(int userId)
        {
            foreach (User u in Users.Values)
                if (u.UserId == userId) return u;
            return null;
        }

        public Room FindRoom(int roomId) => Rooms.Find(r => r.RoomId == roomId) ?? Arenas.Find(r => r.RoomId == roomId);

        /// <summary>The fish groups (client track ids such as "boss_1530") each new table brings in
        /// right after its first one, before its cycle (--groups).</summary>
        public List<string> FirstGroups = new List<string>();

        /// <summary>The experience a new player starts with (0: a newcomer, whom the lobby sends to the tutorial).</summary>
        public long NewPlayerExp;

        /// <summary>A new player's state over the defaults: User fields by name (a dictionary such
        /// as Items adds its entries), e.g. {"Gold": 500, "Items": {"13727": 2}}; not NotFromFile.</summary>
        public JObject NewPlayer;

        /// <summary>
        /// A state file (the server's --state FILE): {"player": a new player's state (NewPlayer),
        /// "hall": fields of this state by name, e.g. {"Activities": ["magicbox"], "HallNotice": "..."}}; an
        /// arena result's Day of 0 or less counts from today (-1: yesterday).
        /// </summary>
        public void Apply(JObject file)
        {
            NewPlayer = file["player"] as JObject;
            if (file["hall"] is JObject hall)
                JsonConvert.PopulateObject(hall.ToString(), this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
            foreach (ArenaResult r in ArenaResults)
                if (r.Day <= 0) r.Day += Today;
            foreach (JProperty field in NewPlayer?.Properties().ToList() ?? new List<JProperty>())
                if (NotFromFile.Contains(field.Name, StringComparer.OrdinalIgnoreCase))
                {
                    Console.Error.WriteLine("GameServer: the state file's " + field.Name + " is ignored: only the SDK's real-name check or a paid order sets it");
                    field.Remove();
                }
        }

        /// <summary>User fields a state file does not set: the real-name state (the client reports
        /// it after the SDK's check) and what only a real-money purchase gives (vouchers and what
        /// they buy, VIP, recharge totals, the month card, the growth fund, the wheel's spin, orders).</summary>
        static readonly string[] NotFromFile =
        {
            "Verified", "Age", "Conch", "Vip", "RechargeTotal", "RechargeMonthTotal", "RechargeMonth", "MemCardDays", "GrowthFund",
            "GrowthFundTaken", "WheelRound", "WheelIndex", "WheelBonus", "Orders", "GiftBought", "DolePending",
        };

        /// <summary>
        /// The player of a sign-in token, made on first use: a numeric token is the user id
        /// (the SDK stand-in issues it so), any other token gets the next free id.
        /// </summary>
        public User Login(string token)
        {
            if (Users.TryGetValue(token, out User user))
                return user;
            if (!int.TryParse(token, out int id) || id <= 0)
                id = NextUserId++;
            user = new User { Token = token, UserId = id, Name = "渔夫" + id, CreatedDay = Today, Exp = NewPlayerExp };
            user.Rng = new Random(Seed ^ id);
            user.Items[13104] = 5;
            user.Items[13726] = 1;
            user.Mails.Add(new Mail
            {
                Id = user.NextMailId++, Time = Now, Text = "欢迎来到捕鱼世界！",
                Assets = new[] { Reward.Chip(5000), Reward.Item(13106, 1) },
            });
            if (NewPlayer != null)
                JsonConvert.PopulateObject(NewPlayer.ToString(), user);
            Users[token] = user;
            return user;
        }
    }

    public sealed class Room
    {
        /// <summary>Fish hit points are the fish multiple times this (the room's usual bet).</summary>
        public int HpScale => Catalog.WeaponMultiple(MinWeapon);
        public int RoomId;
        public string Name;
        public long MinGold;
        /// <summary>The lowest weapon (id) the room takes.</summary>
        public int MinWeapon;
        /// <summary>Arena type ("day", "week"); null for a fishing room.</summary>
        public string Type;
    }

    /// <summary>An arena match played to its end: the day (unix day) and room, the player and
    /// the score with its bonuses.</summary>
    public sealed class ArenaResult
    {
        public long Day;
        public int RoomId, UserId, Score;
        public string Name;
    }
}
