// Part of the game server stand-in (not the real server): the fixed game tables (weapons, fish,
// fish groups, items, products, eggs...) the requests compute their answers from.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>A reward or a cost: a server name ("user:chip", "user:diamond", "user:conch",
    /// "item:13106") and a count.</summary>
    public readonly record struct Reward(string Name, long Count)
    {
        public static Reward Chip(long n) => new Reward("user:chip", n);
        public static Reward Diamond(long n) => new Reward("user:diamond", n);
        public static Reward Conch(long n) => new Reward("user:conch", n);
        public static Reward Item(int serverId, long n) => new Reward("item:" + serverId, n);
    }

    public sealed class FishKind
    {
        public int Id;
        public int Multiple;
        /// <summary>"", "drill", "hammer", "sbomb", "plate", "palm", "phoenix" or "boss".</summary>
        public string Special = "";
        /// <summary>Explosion rounds of a boss, the palm's rounds, the bursts of a fish bomb.</summary>
        public int Rounds;
        /// <summary>A boss's round limit (0: its rounds); reaching it makes the last round the finale.</summary>
        public int MaxRounds;
        /// <summary>An item (server id) the catch gives.</summary>
        public int Drop;
    }

    /// <summary>One fish of a group: its kind and when it enters and leaves, in seconds after the
    /// group's enter time.</summary>
    public readonly record struct Wave(int Kind, double Enter, double Exit);

    public sealed class Product
    {
        public string Id;
        public string Name;
        /// <summary>The client's ShopData.ProductType number.</summary>
        public int Type;
        /// <summary>True: bought with real money through the SDK; false: exchanged for conch.</summary>
        public bool RealMoney;
        /// <summary>Yuan for real money, conch for an exchange; yuan for a gift store card.</summary>
        public int Price;
        /// <summary>A gift store card: the client shows its price × 10 as vouchers.</summary>
        public bool Card;
        /// <summary>What the product lists and an order takes: yuan for real money, else conch.</summary>
        public int Cost => Card ? Price * 10 : Price;
        public Reward[] Content;
        /// <summary>Purchase limit: "perDay", "perWeek", "perMonth", "life" or null; AllCount per period.</summary>
        public string Limit;
        public int AllCount;
        /// <summary>Extra for the dole gifts: the gold and the lottery multiples.</summary>
        public float[] Multiples;
    }

    public static class Catalog
    {
        // Product types (ShopData.ProductType order).
        public const int Chip = 0, Diamond = 1, Conch = 2, Member = 3, Pnnney = 4, GrowthFund = 5, ShopGift = 6, BruptGift = 7,
            GunGift = 8, PearlGift = 9, DailyGift = 14, WeeklyGift = 15, MonthGift = 16;

        /// <summary>The first-charge pack the first-charge windows buy, once.</summary>
        public const string FirstCharge = "TY28P000110102";

        public const int FirstWeapon = 2101, ForgeWeapon = 2136, MaxWeapon = 2157, MaxWeaponNoForge = 2149;

        /// <summary>The weapon whose unlock gives cannon 2.</summary>
        public const int CannonWeapon = 2114;

        /// <summary>Gun multiple of weapon 2101 + i.</summary>
        static readonly int[] weaponMultiples =
        {
            1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100, 150, 200, 250, 300, 350, 400,
            450, 500, 550, 600, 650, 700, 750, 800, 850, 900, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500,
            5000, 6000, 7000, 8000, 9000, 10000, 12000, 14000, 16000, 18000, 20000, 25000, 30000, 40000,
        };

        public static int WeaponMultiple(int weaponId)
        {
            int i = weaponId - FirstWeapon;
            return i >= 0 && i < weaponMultiples.Length ? weaponMultiples[i] : 1;
        }

        public static readonly Dictionary<int, FishKind> Fish = new[]
        {
            new FishKind { Id = 1101, Multiple = 2 }, new FishKind { Id = 1102, Multiple = 3 },
            new FishKind { Id = 1103, Multiple = 4 }, new FishKind { Id = 1104, Multiple = 5 },
            new FishKind { Id = 1105, Multiple = 6 }, new FishKind { Id = 1106, Multiple = 8 },
            new FishKind { Id = 1107, Multiple = 10 }, new FishKind { Id = 1108, Multiple = 12 },
            new FishKind { Id = 1109, Multiple = 15 }, new FishKind { Id = 1110, Multiple = 20 },
            new FishKind { Id = 1206, Multiple = 50 },
            new FishKind { Id = 1401, Multiple = 100, Special = "drill" },
            new FishKind { Id = 1402, Multiple = 100, Special = "sbomb", Rounds = 3 },
            new FishKind { Id = 1403, Multiple = 100, Special = "hammer" },
            new FishKind { Id = 1409, Multiple = 120, Special = "palm", Rounds = 1 },
            new FishKind { Id = 1410, Multiple = 100, Special = "plate" },
            new FishKind { Id = 1501, Multiple = 300, Special = "phoenix", Rounds = 1 },
            new FishKind { Id = 1502, Multiple = 300, Special = "boss", Rounds = 3 },
        }.Concat(Bosses.Select(b => new FishKind
        {
            Id = b.id, Multiple = b.multiple, Special = "boss", Rounds = b.rounds, MaxRounds = b.max, Drop = b.id == 1510 ? Laser1 : 0,
        })).Concat(EventFish()).ToDictionary(k => k.Id);

        /// <summary>The bosses that come only by --groups (boss_ID): id, multiple, explosion rounds
        /// (0: its catch plays out with no rounds) and their limit (reached: the last is the finale).</summary>
        static (int id, int multiple, int rounds, int max)[] Bosses => new[]
        {
            (1503, 200, 3, 3), (1504, 300, 5, 5), (1505, 200, 3, 3), (1506, 250, 3, 3), (1507, 150, 3, 3), (1508, 300, 3, 3),
            (1510, 300, 0, 0), (1526, 300, 1, 1), (1527, 300, 3, 3), (1528, 300, 3, 3), (1529, 300, 3, 3), (1530, 400, 3, 3),
            (1531, 400, 3, 4), (1532, 400, 3, 3), (1533, 400, 3, 3), (1535, 400, 3, 3), (1536, 500, 3, 3),
        };

        static Wave[] Line(int kind, int count, double gap, double life) =>
            Enumerable.Range(0, count).Select(i => new Wave(kind, i * gap, i * gap + life)).ToArray();

        /// <summary>The fish groups by id. The client's track of the same id must list the same
        /// fish (fish id = the group's start id + index).</summary>
        public static readonly Dictionary<string, Wave[]> Groups = new Dictionary<string, Wave[]>
        {
            ["group_1"] = Line(1101, 6, 1.0, 20),
            ["group_2"] = Line(1102, 4, 1.5, 22).Concat(Line(1104, 3, 2.0, 24)).ToArray(),
            ["group_3"] = Line(1106, 3, 2.0, 25).Concat(Line(1107, 2, 3.0, 25)).ToArray(),
            ["group_4"] = Line(1108, 2, 2.0, 26).Concat(Line(1110, 1, 0, 30)).Concat(Line(1206, 1, 0, 30)).ToArray(),
            ["special_1401"] = Line(1401, 1, 0, 30),
            ["special_1402"] = Line(1402, 1, 0, 30),
            ["special_1403"] = Line(1403, 1, 0, 30),
            ["special_1409"] = Line(1409, 1, 0, 30),
            ["special_1410"] = Line(1410, 1, 0, 30),
            ["boss_1501"] = Line(1501, 1, 0, 40),
            ["boss_1502"] = Line(1502, 1, 0, 40),
        }.Concat(Bosses.Select(b => KeyValuePair.Create("boss_" + b.id, Line(b.id, 1, 0, 40)))).ToDictionary(kv => kv.Key, kv => kv.Value);

        /// <summary>The groups a table brings in turn, one every GroupInterval seconds; the other
        /// groups come by --groups.</summary>
        public static readonly string[] Cycle = Groups.Keys.Except(Bosses.Select(b => "boss_" + b.id)).ToArray();

        /// <summary>Seconds between two groups entering a table.</summary>
        public const double GroupInterval = 10;

        /// <summary>Seconds between a table's game_fish_sync: the client puts its clock and fish
        /// right when they are more than this behind (or ahead of) the server's.</summary>
        public const double FishSyncInterval = 5;

        /// <summary>Diamond price of the bag items that can be bought (server id).</summary>
        public static readonly Dictionary<int, int> ItemPrices = new Dictionary<int, int>
        {
            [13101] = 2, [13102] = 2, [13103] = 5, [13104] = 10, [13110] = 20, [13126] = 200,
        };

        /// <summary>VIP level needed to buy (UserBag's gates).</summary>
        public static readonly Dictionary<int, int> ItemVip = new Dictionary<int, int>
        {
            [13110] = 2, [13126] = 5, [13104] = 3, [13135] = 4,
        };

        /// <summary>Chip paid per item sold back (game data "sell_items").</summary>
        public static readonly Dictionary<int, int> SellPrices = new Dictionary<int, int>
        {
            [13106] = 50000, [13107] = 100000, [13108] = 200000, [13109] = 500000,
            [13111] = 2000, [13112] = 2000, [13113] = 2000, [13114] = 2000,
        };

        public const int MaxItemCount = 999999;

        /// <summary>Items that expire this many days after a new stack is given (theme tokens,
        /// phone-credit cards).</summary>
        public static readonly Dictionary<int, int> ItemLifeDays = new Dictionary<int, int> { [13801] = 7, [13701] = 30 };

        // Bag item ids (server ids).
        public const int Laser1 = 13106, Bomb = 13110, SuperBomb = 13126, RawCrystal = 13115,
            MechHeart = 13590, ArtifactPiece = 13557, ArtifactBox = 13558, PhoneCard = 13701;
        public static readonly int[] Crystals = { 13111, 13112, 13113, 13114 };
        public static readonly int[] Eggs = { 13726, 13727, 13728, 13729, 13730, 13731, 13732 };

        /// <summary>Artifacts (client item id) and the piece item they are composed from.</summary>
        public static readonly int[] Artifacts = { 3554, 3555, 3556 };
        public const int ArtifactMaxLevel = 5;

        /// <summary>Laser box action name -> its reward.</summary>
        public static readonly Dictionary<string, Reward[]> LaserBoxes = new Dictionary<string, Reward[]>
        {
            ["jiguangbaoxiang1"] = new[] { Reward.Item(13106, 1), Reward.Chip(5000) },
            ["jiguangbaoxiang2"] = new[] { Reward.Item(13107, 1), Reward.Chip(10000) },
            ["jiguangbaoxiang3"] = new[] { Reward.Item(13108, 1), Reward.Chip(20000) },
            ["jiguangbaoxiang4"] = new[] { Reward.Item(13109, 1), Reward.Chip(50000) },
        };

        /// <summary>Wing box (server item id) -> wing id and days (0 = permanent).</summary>
        public static readonly Dictionary<int, (int wing, int days)> WingBoxes = new Dictionary<int, (int, int)>
        {
            [13621] = (3601, 7), [13622] = (3602, 7), [13623] = (3603, 0),
        };
        public static readonly int[] Wings = { 3601, 3602, 3603 };

        /// <summary>New-battery cannons: id -> per-level raw crystal costs (levels = costs + 1),
        /// and the bag item that unlocks it.</summary>
        public static readonly Dictionary<int, int[]> CannonCosts = new Dictionary<int, int[]>
        {
            [1] = new int[0], [2] = new[] { 10, 20 }, [3] = new[] { 10, 20 }, [FirstChargeCannon] = new int[0],
        };
        /// <summary>The cannon the first charge (the penny pack) gives, which the client's
        /// FirstChargeNewer changes to once it is bought.</summary>
        public const int FirstChargeCannon = 100;
        public static readonly Dictionary<int, int> CannonItems = new Dictionary<int, int> { [2] = 13511, [3] = 13513 };

        /// <summary>Egg tier (1..7) -> hatch seconds, conch to hatch at once, reward.</summary>
        public static int HatchSeconds(int tier) => 600 * tier;
        public static int HatchConch(int tier) => 5 * tier;
        public static Reward[] EggReward(int tier) => new[] { Reward.Chip(20000L * tier * tier), Reward.Item(Crystals[(tier - 1) % 4], tier) };
        public static readonly int[] HatchUnlockConch = { 0, 0, 50, 100, 200 };

        /// <summary>The mystical egg (tier 7, cost_type "chip") ripens also by the gold its player
        /// bets at tables: this much.</summary>
        public const int MysticalTier = 7;
        public const long MysticalChip = 20000;

        /// <summary>The newer gifts (newRechargeGiftInfo) after the newer first charge, each once in
        /// its first NewerGiftDays: the wing whose box it holds.</summary>
        public static readonly (string id, int wing)[] NewerGifts = { ("TY28NEWGIFT001", 3601), ("TY28NEWGIFT002", 3602), ("TY28NEWGIFT003", 3603) };
        public const int NewerGiftDays = 7;

        public static readonly List<Product> Products = new List<Product>
        {
            Money("TY28C000610101", "60点券", Conch, 6, Reward.Conch(60)),
            Money("TY28C001210102", "120点券", Conch, 12, Reward.Conch(120)),
            Money("TY28C003010103", "300点券", Conch, 30, Reward.Conch(300)),
            Money("TY28C009810104", "980点券", Conch, 98, Reward.Conch(980)),
            Money("TY28C019810105", "1980点券", Conch, 198, Reward.Conch(1980)),
            Money("TY28C032810106", "3280点券", Conch, 328, Reward.Conch(3280)),
            Money("TY28C064810107", "6480点券", Conch, 648, Reward.Conch(6480)),
            Exchange("TY28CHIP000010", "10万金币", Chip, 10, Reward.Chip(100000)),
            Exchange("TY28CHIP000050", "55万金币", Chip, 50, Reward.Chip(550000)),
            Exchange("TY28CHIP000100", "120万金币", Chip, 100, Reward.Chip(1200000)),
            Exchange("TY28DMD0000010", "100钻石", Diamond, 10, Reward.Diamond(100)),
            Exchange("TY28DMD0000050", "550钻石", Diamond, 50, Reward.Diamond(550)),
            Once(FirstCharge, "首充礼包", Pnnney, 10, Reward.Chip(60000), Reward.Item(13104, 5)),
            Once("TY28NEWGIFT001", "新手礼包", Pnnney, 6, Reward.Item(13621, 1), Reward.Chip(60000)),
            Once("TY28NEWGIFT002", "新手礼包", Pnnney, 30, Reward.Item(13622, 1), Reward.Chip(300000)),
            Once("TY28NEWGIFT003", "新手礼包", Pnnney, 98, Reward.Item(13623, 1), Reward.Chip(980000)),
            Money("TY28MEMBER0030", "月卡", Member, 30, Reward.Chip(300000)),
            Money("TY28GROWUPFUND", "成长基金", GrowthFund, 98),
            Exchange("TY28GUNGIFT001", "炮台特权礼包", GunGift, 300, Reward.Item(13511, 1), Reward.Chip(100000)),
            Gift("TY28GIFTSTORE12209", "门票礼包", ShopGift, 10, "perDay", 1, Reward.Chip(120000), Reward.Item(13104, 2)),
            Gift("TY28TEXGIFTSTORE12209", "特惠礼包", ShopGift, 30, "perWeek", 1, Reward.Chip(400000), Reward.Item(13110, 1)),
            Gift("TY28DAYFREE001", "每日免费礼包", DailyGift, 0, "perDay", 1, Reward.Chip(5000)),
            Gift("TY28DAYGIFT001", "每日礼包", DailyGift, 6, "perDay", 1, Reward.Chip(80000), Reward.Item(13106, 1)),
            Gift("TY28WEEKGIFT01", "每周礼包", WeeklyGift, 30, "perWeek", 1, Reward.Chip(450000), Reward.Item(13111, 10)),
            Gift("TY28MONTHGIFT1", "每月礼包", MonthGift, 98, "perMonth", 1, Reward.Chip(1600000), Reward.Item(13126, 1)),
            Gift("TY28FREEGIFT01", "免费礼包", ShopGift, 0, "perDay", 1, Reward.Chip(5000)),
            Dole("TY28DOLEGIFT01", 6, 50000, 1.2f, 1.5f, 2f, 3f),
            Dole("TY28DOLEGIFT02", 30, 300000, 1.2f, 1.5f, 2f, 5f),
            Exchange("TY28PEARLGIFT1", "珍珠礼包", PearlGift, 12, Reward.Chip(150000), Reward.Item(13106, 1)),
        };

        static Product Money(string id, string name, int type, int yuan, params Reward[] content) =>
            new Product { Id = id, Name = name, Type = type, RealMoney = true, Price = yuan, Content = content };

        static Product Exchange(string id, string name, int type, int conch, params Reward[] content) =>
            new Product { Id = id, Name = name, Type = type, Price = conch, Content = content };

        static Product Once(string id, string name, int type, int conch, params Reward[] content) =>
            new Product { Id = id, Name = name, Type = type, Price = conch, Limit = "life", AllCount = 1, Content = content };

        static Product Gift(string id, string name, int type, int yuan, string limit, int count, params Reward[] content) =>
            new Product { Id = id, Name = name, Type = type, Price = yuan, Card = true, Limit = limit, AllCount = count, Content = content };

        static Product Dole(string id, int conch, long gold, params float[] multiples) =>
            new Product { Id = id, Name = "救济礼包", Type = BruptGift, Price = conch, Content = new[] { Reward.Chip(gold) }, Multiples = multiples };

        public static Product FindProduct(string id) => Products.Find(p => p.Id == id);

        /// <summary>Chip given by the bankruptcy relief, and under how much gold a player is broke;
        /// reliefs a day, and the seconds a bankrupt player waits for one.</summary>
        public const long BenefitChip = 3000, BankruptLine = 1000;
        public const int BenefitTimes = 3;
        public const double ReliefSeconds = 10;

        /// <summary>Daily quests (the client's config/daily_quest.json): id, goal, active value;
        /// the reward boxes open at 20, 40...100.</summary>
        public static readonly (string id, int goal, int value)[] Quests =
        {
            ("1", 500, 20), ("2", 50, 20), ("3", 3, 20), ("4", 1, 20), ("5", 1, 20),
        };
        public static Reward[] QuestBox(int box) => new[] { Reward.Chip(5000L * box), Reward.Diamond(box) };

        /// <summary>Renames: longest name, words a name may not hold, diamonds a rename costs after
        /// the free one.</summary>
        public const int NameMaxLength = 12, RenameDiamond = 50;
        public static readonly string[] ReservedNames = { "系统", "客服", "管理员", "GM" };

        /// <summary>Exchange codes (upper case) and their gifts; each pays a player once.</summary>
        public static readonly Dictionary<string, Reward[]> ExchangeCodes = new Dictionary<string, Reward[]>
        {
            ["FISH2024"] = new[] { Reward.Chip(20000), Reward.Item(13104, 2) },
            ["HAIWANG888"] = new[] { Reward.Chip(88000), Reward.Diamond(8) },
        };

        /// <summary>The reward of the day's first share.</summary>
        public static readonly Reward[] ShareReward = { Reward.Chip(2000) };

        /// <summary>The weekly gift for keeping push notifications on.</summary>
        public static readonly Reward[] PushGift = { Reward.Chip(10000), Reward.Item(13101, 2) };

        /// <summary>Achievements (the client's config/achievement.json), one chain of fish caught:
        /// id, fish to catch, achievement points, reward item (client id).</summary>
        public static readonly (string id, int goal, int point, int itemId)[] Achievements =
        {
            ("1001", 100, 10, 101), ("1002", 1000, 20, 101), ("1003", 10000, 50, 102),
        };

        /// <summary>The check-in reward of the n-th day checked in this month.</summary>
        public static Reward[] CheckinReward(int n) => n % 7 == 0
            ? new[] { Reward.Chip(5000L * n), Reward.Item(13110, 1) }
            : new[] { Reward.Chip(1000L * n) };

        /// <summary>The lucky wheel: three rings of bonus percents; -1 moves on to the next ring.</summary>
        public static readonly int[][] Wheels =
        {
            new[] { 5, 10, 5, 15, 5, 20, -1, 10, 5, 15, 5, 10, 5, 20, 10, 5, 15, 5, 10, 5, 25, 5, 10, 15 },
            new[] { 30, 40, 30, 50, -1, 40, 30, 60, 30, 40, 50, 30 },
            new[] { 80, 100, 80, 120, 80, 150, 100, 200 },
        };
        public const int WheelConch = 60;
        public const long WheelBaseChip = 600000;

        /// <summary>Magic box: 30 positions; the reward of each.</summary>
        public static Reward MagicReward(int pos) => pos % 10 == 0 ? Reward.Item(13126, 1)
            : pos % 5 == 0 ? Reward.Diamond(10 * pos) : Reward.Chip(2000L * pos);

        /// <summary>VIP level by the yuan recharged in total.</summary>
        public static readonly int[] VipYuan = { 0, 6, 30, 100, 300, 1000, 3000, 10000 };

        /// <summary>The gold a VIP player is filled up to at the day's first login, a VIP level.</summary>
        public const long VipChipFloor = 50000;

        /// <summary>Room lottery (the client's config/lottery.json): bonus fish needed for a draw,
        /// the pool each grade needs (grade 1 at 0) and the prize of each grade: chip, diamonds,
        /// laser 1, fury, nukes, then medals (laser 4 from grade 4), doubling each grade.</summary>
        public const int LotteryNeedFish = 50;
        static readonly long[] lotteryScores = { 0, 20000, 40000, 60000, 80000, 100000, 1000000 };

        public static int LotteryGrade(long pool) => lotteryScores.Count(score => pool >= score);

        public static Reward LotteryPrize(int grade, int prize)
        {
            long n = 1L << (grade - 1);
            return prize switch
            {
                1 => Reward.Chip(2000 * n),
                2 => Reward.Diamond(5 * n),
                3 => Reward.Item(13106, n),
                4 => Reward.Item(13104, n),
                5 => Reward.Item(13110, n),
                _ => grade < 4 ? new Reward("user:medal", n) : Reward.Item(13109, n),
            };
        }

        /// <summary>Unlocking the weapon after this one (the client's weapon_unlock.json, up to the
        /// forge weapon): diamonds a tenth of its multiple (at least 1), chip 100 × it.</summary>
        public static (int next, int diamond, long chip)? WeaponUnlock(int weaponId)
        {
            if (weaponId < FirstWeapon || weaponId >= ForgeWeapon) return null;
            int multiple = WeaponMultiple(weaponId + 1);
            return (weaponId + 1, System.Math.Max(1, multiple / 10), 100L * multiple);
        }

        /// <summary>Table skills by request: the bag item used (else its diamond price from
        /// ItemPrices) and how long it lasts in seconds (0: at once).</summary>
        public static readonly Dictionary<string, (int item, double seconds)> Skills = new Dictionary<string, (int, double)>
        {
            ["skill_freeze"] = (13101, 10), ["focus_use"] = (13102, 30), ["magicLamp"] = (13103, 0),
            ["storm_use"] = (13104, 30), ["nbomb_use"] = (13110, 0), ["supper_nbomb_use"] = (13126, 0),
        };

        /// <summary>A robot's weapons, in seconds after it sat: the nukes (as the skills above)
        /// and the laser (Requests.RobotWeapons).</summary>
        public static readonly (double after, string weapon)[] RobotWeapons = { (10, "nbomb_use"), (20, "supper_nbomb_use"), (30, "laser_use") };

        /// <summary>The laser skill (the client's laser cannon 2905) and the fish its shot kills.</summary>
        public const int LaserSkill = 2905, LaserFish = 4;

        /// <summary>The group the magic lamp summons.</summary>
        public const string SummonGroup = "group_4";

        /// <summary>Nukes (bag item): how many fish one blows up and the bet they pay at.</summary>
        public static readonly Dictionary<int, (int fish, int bet)> Bombs = new Dictionary<int, (int, int)>
        {
            [13110] = (5, 100), [13126] = (15, 1000),
        };

        /// <summary>Seconds the drill bores after its shot before it ends (drill_over).</summary>
        public const double DrillSeconds = 8;

        /// <summary>A fish bomb bursts every so many seconds, each burst blowing up this many fish.</summary>
        public const double SbombInterval = 2;
        public const int SbombFish = 4;

        /// <summary>The dragon plate's multiples: ten on its rings, then the grand prize.</summary>
        public static readonly int[] PlateScores = { 10, 20, 30, 50, 60, 80, 100, 120, 150, 200, 300 };

        /// <summary>Catching a fish of this multiple or more drops a mini-game card.</summary>
        public const int CardFishMultiple = 50;

        /// <summary>Coins of the mermaid game (one witch, two mermaids, the rest gold).</summary>
        public const int MiniGameCoins = 12;

        /// <summary>The arena's day rewards (the client's config/competition_reward.json, whose tiers
        /// ArenaEnd reads): the chip of ranks 1, 2, 3, 4-10, 11-50 and 51-100.</summary>
        static readonly (int lastRank, long chip)[] arenaRewards = { (1, 500000), (2, 300000), (3, 200000), (10, 100000), (50, 50000), (100, 20000) };

        public static Reward? ArenaReward(int rank) =>
            arenaRewards.Where(x => rank >= 1 && rank <= x.lastRank).Select(x => (Reward?)Reward.Chip(x.chip)).FirstOrDefault();

        /// <summary>The arena score's bonus (percent) of a forged weapon: the forge's score_multiple
        /// (the client's forge.json), 1 for each weapon past the forge weapon.</summary>
        public static int ArenaWeaponAdd(int weaponId) => System.Math.Max(0, System.Math.Min(weaponId, MaxWeapon) - ForgeWeapon);

        /// <summary>An arena match's time-limited task (tlmt_task_*): its id, the seconds after the
        /// player sat that it is ready, then starts, and how long it runs (the score caught while
        /// it runs counts twice). Players are warned this many seconds before the match's end.</summary>
        public const int ArenaTask = 1;
        public const double ArenaTaskReady = 30, ArenaTaskStart = 35, ArenaTaskSeconds = 30, ArenaWarn = 600;

        // ---- room events: the golden pig, the gods of wealth, the bull, the Nian monster ----

        /// <summary>The fish of the room events (joined to Fish): the golden pig, the gods of
        /// wealth 1512 and 1534 and the bull 1525 (bosses whose multiple grows with the hits, see
        /// BossValue), the Nian monster (its hit points are its own, NianStageHp).</summary>
        static FishKind[] EventFish() => new[]
        {
            new FishKind { Id = 1509, Multiple = 100 },
            new FishKind { Id = 1512, Multiple = 300, Special = "boss" },
            new FishKind { Id = 1525, Multiple = 300, Special = "boss", Rounds = 1 },
            new FishKind { Id = 1534, Multiple = 300, Special = "boss" },
            new FishKind { Id = 1601, Special = "nian" },
        };

        /// <summary>The groups the room events bring in (not in the tables' rotation).</summary>
        public static readonly Dictionary<string, Wave[]> EventGroups = new Dictionary<string, Wave[]>
        {
            ["golden_pig"] = Line(1509, 1, 0, 40),
            ["boss_1512"] = Line(1512, 1, 0, 40),
            ["boss_1525"] = Line(1525, 1, 0, 40),
            ["boss_1534"] = Line(1534, 1, 0, 40),
            ["bignian_01"] = Line(1601, 1, 0, 60),
        };

        /// <summary>A table's events come again every EventCycle seconds of its time: the second
        /// of the cycle each group comes in. The Nian monster, while "bignian2018" is open, is
        /// announced at NianReadyAt, comes at NianAt, and its players are warned NianWarn seconds
        /// before it leaves.</summary>
        public const double EventCycle = 180, NianReadyAt = 10, NianAt = 20, NianWarn = 10;
        public static readonly (double at, string grpId)[] EventTimes =
        {
            (20, "golden_pig"), (30, "boss_1512"), (40, "boss_1525"), (100, "boss_1534"),
        };

        /// <summary>The golden pig's pool at its start (× the room's bet; each bullet on the pig
        /// adds its bet), and the slot's six symbols: the percent of the pool each pays (three
        /// alike pay double).</summary>
        public const long PigPool = 50000;
        public static readonly int[] PigSymbolPercent = { 30, 20, 15, 10, 8, 5 };

        /// <summary>A god of wealth's or the bull's value starts at its multiple and grows by the
        /// bets (in the room's bet) that hit it, up to BossMaxValue; a god of wealth's level
        /// rises at each of WealthLevels.</summary>
        public const int BossMaxValue = 5000;
        public static readonly int[] WealthLevels = { 1000, 2000, 4000 };

        /// <summary>The Nian monster's three stages of hit points (× the room's bet), the multiple
        /// of the bet a broken stage pays its breaker, and what every player who hurt it gets
        /// when it dies (also the "big_nian" game config).</summary>
        public const long NianStageHp = 300;
        public const int NianStageMultiple = 100;
        public static readonly Reward[] NianRewards = { Reward.Chip(1000000), Reward.Item(SuperBomb, 1) };

        /// <summary>In an arena (the competition), a fish of CompetitionMultiple or more drops a
        /// competition item for each CompetitionMultiple of its multiple, up to CompetitionMaxDrop.</summary>
        public const int CompetitionItem = 13301, CompetitionMultiple = 10, CompetitionMaxDrop = 5;

        /// <summary>The pinball's (pro) balls a pearl task of balls gives.</summary>
        public const int PearlPinballBalls = 5;
    }
}
