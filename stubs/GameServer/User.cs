// Part of the game server stand-in (not the real server): one player's state.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// A player, keyed in <see cref="State.Users"/> by the sign-in token. Plain fields: request
    /// handlers read and change them (under State.SyncRoot) and build their replies from them.
    /// </summary>
    public sealed class User
    {
        public string Token;
        public int UserId;
        /// <summary>For a robot (not in State.Users): the player whose client fires for it.</summary>
        public int RobotHost;
        /// <summary>A robot's weapons to come: server time and skill (Requests.RobotWeapons).</summary>
        public readonly List<(double at, string weapon)> Weapons = new List<(double, string)>();
        public string Name;
        public int Sex;
        public string Purl = "";
        /// <summary>Renames done (the first is free); exchange codes used.</summary>
        public int Renames;
        public readonly HashSet<string> UsedCodes = new HashSet<string>();
        /// <summary>Unix day of the last login, and whether this session's login was the day's first.</summary>
        public long LoginDay = -1;
        public bool FirstLoginToday;
        /// <summary>Unix day number (seconds / 86400) the account was made.</summary>
        public long CreatedDay;

        public long Gold = 10000;
        public long Diamond = 20;
        /// <summary>Vouchers ("conch").</summary>
        public long Conch;
        public long Medal;
        public long Exp;
        public int Level = 1;
        public int Vip;
        /// <summary>Yuan recharged in total (VIP) and this month (minor caps, month "yyyyMM").</summary>
        public int RechargeTotal;
        public int RechargeMonthTotal;
        public string RechargeMonth = "";

        /// <summary>Real-name state: reported by the client after the SDK's check (Age -1 = not
        /// known, counted as an adult once verified).</summary>
        public bool Verified;
        public int Age = -1;
        public bool CertRewarded, PhoneRewarded;

        /// <summary>Highest unlocked weapon (the gun multiple's id, game data "gunLevel").</summary>
        public int WeaponId = Catalog.FirstWeapon;
        /// <summary>Selected cannon (skin) and its level; owned cannons with their level.</summary>
        public int GunCrgId = 1;
        public int GunCrgLevel = 1;
        public readonly Dictionary<int, int> Cannons = new Dictionary<int, int> { [1] = 1 };
        public readonly Dictionary<string, int> RareGuns = new Dictionary<string, int>();

        /// <summary>Bag: server item id (the client's item id + 10000) -> count; and the unix time an
        /// item's stack expires (absent = never).</summary>
        public readonly Dictionary<int, int> Items = new Dictionary<int, int>();
        public readonly Dictionary<int, long> ItemExpiry = new Dictionary<int, long>();

        /// <summary>Owned wings -> unix expiry (0 = permanent); the worn wing.</summary>
        public readonly Dictionary<int, long> Wings = new Dictionary<int, long>();
        public int DressWing;

        /// <summary>Artifact (client item id) -> level (0 = not owned).</summary>
        public readonly Dictionary<int, int> Artifacts = new Dictionary<int, int>();

        public readonly List<Mail> Mails = new List<Mail>();
        public int NextMailId = 1;

        /// <summary>Month ("yyyyMM") of the check-ins and the days checked in.</summary>
        public string CheckinMonth = "";
        public readonly List<int> CheckinDays = new List<int>();

        /// <summary>Daily quests of day QuestDay: progress by quest id, reward boxes taken.</summary>
        public long QuestDay;
        public readonly Dictionary<string, int> Quests = new Dictionary<string, int>();
        public readonly List<int> QuestBoxes = new List<int>();

        /// <summary>Module red dots that were reported seen.</summary>
        public readonly HashSet<string> TipsSeen = new HashSet<string>();

        /// <summary>Bankruptcy relief: the day counted and the times used that day; bankrupt in a
        /// room (gold under its lowest bet, bkrpt sent); the server time a relief counting down
        /// is due (0: none).</summary>
        public long BenefitDay;
        public int BenefitUsed;
        public bool Bankrupt;
        public double ReliefAt;

        /// <summary>Real-money and exchange orders by order id; gift store purchases by product and
        /// period ("perDay:20000"); month card days left.</summary>
        public readonly Dictionary<string, Order> Orders = new Dictionary<string, Order>();
        public readonly Dictionary<string, int> GiftBought = new Dictionary<string, int>();
        public int MemCardDays;
        public bool GrowthFund;
        public readonly List<int> GrowthFundTaken = new List<int>();

        /// <summary>Hatch pits (position -> pit) and how many are unlocked.</summary>
        public readonly Dictionary<int, Pit> Pits = new Dictionary<int, Pit>();
        public int PitsUnlocked = 2;

        /// <summary>Lucky wheel: offered (off for a new player; the wheel's gold products go out as
        /// luck_roulette_pids while it is), spun and not closed (ring and slot of the result), or none.</summary>
        public bool WheelOpen;
        public int WheelRound = -1, WheelIndex, WheelBonus;

        /// <summary>Dole: the bought gift waiting for its lottery.</summary>
        public string DolePending;

        /// <summary>Pearl gift: current task and pearls collected.</summary>
        public int PearlTask = 1;
        public double Pearls;

        /// <summary>Magic box positions opened and slots left today.</summary>
        public readonly List<int> MagicUsed = new List<int>();
        public long MagicDay;
        public int MagicSlots;

        /// <summary>Pinball balls (normal and pro).</summary>
        public int Balls, BallsPro;

        /// <summary>Push gift: the device's push token is held (the SDK submits it at each login);
        /// the week (unix day / 7) the gift was last taken.</summary>
        public bool PushOpen = true;
        public long PushGiftWeek = -1;

        /// <summary>Fish caught in all; achievements completed (id -> unix time).</summary>
        public int FishCaught;
        public readonly Dictionary<string, long> Achieved = new Dictionary<string, long>();

        /// <summary>Newbie 3-day gift: days claimed (0-based day index).</summary>
        public readonly List<int> ThreeDayTaken = new List<int>();

        /// <summary>Hunt-shark (CNY) damage on day CnyDay, the day before it and in total, firecrackers.</summary>
        public long CnyDamage, CnyDayDamage, CnyYesterdayDamage, CnyDay;
        public int Firecrackers, BigFirecrackers;

        /// <summary>Room lottery progress and mini-game cards.</summary>
        public int LotteryFish;
        public long LotteryPool;
        public int MiniGameCards;
        public MiniGameRound MiniGame;

        /// <summary>Rating: feedback sent, rating reward taken.</summary>
        public int Feedbacks;
        public bool RatingRewarded;

        /// <summary>The room and seat while at a table (0 when not); bullets in flight (bullet id
        /// -> gun multiple).</summary>
        public int RoomId;
        public long TableId;
        public int SeatId;
        public readonly Dictionary<int, int> Bullets = new Dictionary<int, int>();
        public int FireCount;
        /// <summary>The weapon fired with at the table (from the table's lowest up to WeaponId).</summary>
        public int CurWeaponId;
        /// <summary>Server time the lock (focus) and fury (storm) skills end; 0 when off. The
        /// nuke taken up and not yet thrown (bag item id, 0: none).</summary>
        public double FocusEnd, StormEnd;
        public int Bomb;
        /// <summary>Score and bullets left in an arena.</summary>
        public int ArenaScore, ArenaBullets;
        /// <summary>The arena match being played (null when none).</summary>
        public Match Match;

        /// <summary>Counters of the small activities (lucky strike draws, peaches, theme tokens
        /// and tasks, baicaishen...), by name.</summary>
        public readonly Dictionary<string, int> Counters = new Dictionary<string, int>();

        public int Counter(string key) => Counters.TryGetValue(key, out int n) ? n : 0;
        public int Bump(string key, int n = 1) => Counters[key] = Counter(key) + n;

        /// <summary>Seeded per user: the random rolls (forge, lotteries, wheels) repeat for the same
        /// seed.</summary>
        public System.Random Rng;

        /// <summary>What changed outside a request ("udata", "gdata", "item", "message"); sent
        /// and cleared by the next update_notify.</summary>
        public readonly List<string> Changes = new List<string>();

        /// <summary>Wallet or bag changed in this request: a "chg" follows the reply. Items lists
        /// the bag ids to report.</summary>
        public bool Dirty;
        public readonly HashSet<int> DirtyItems = new HashSet<int>();

        public int ItemCount(int id) => Items.TryGetValue(id, out int n) ? n : 0;
    }

    public sealed class Mail
    {
        public int Id;
        public long Time;
        public string From = "系统";
        public string Text;
        public bool Read, Received;
        public Reward[] Assets = new Reward[0];
    }

    public sealed class Order
    {
        public string Id;
        public string ProdId;
        public bool Done;
    }

    public sealed class Pit
    {
        public int Egg;
        public long Start;
        public long Seconds;
        /// <summary>The gold bet at tables since a mystical egg went in.</summary>
        public long Chip;
    }

    /// <summary>A started mermaid game: the outcome under each coin and what was drawn.</summary>
    public sealed class MiniGameRound
    {
        public int CardId;
        public int Bet;
        public int[] Types;
        public int[] Wins;
        public readonly List<int> Drawn = new List<int>();
        public int Total;
    }

    /// <summary>A player's arena match: its day (it ends at that day's midnight), whether the
    /// player was warned of the end, the time-limited task's step (0 to come, 1 ready, 2
    /// running, 3 done), when its next step is due and the score when it started.</summary>
    public sealed class Match
    {
        public long Day;
        public bool Warned;
        public int TaskStep, TaskScore;
        public double TaskAt;
    }
}
