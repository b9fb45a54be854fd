using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The game's config tables, read from the text assets of the "config" bundle: one JSON file
    /// per table (a list of rows) and "strings" (key to text) for Str. The tables are read on
    /// first use; Reload reads them again (Asset.ReloadConfig calls it when the bundle changes).
    /// </summary>
    public partial class Config
    {
        /// <summary>
        /// A cannon style (gun carriage); style, fire, fury and the audio arrays hold one entry
        /// per level. unlocked and curLevel are the player's state, set from the cannon list.
        /// </summary>
        public class Cannon
        {
            public class Level
            {
                public int level;
                public int consumeItemId;
                public int consumeCount;
            }

            public int cannonId;
            public bool unlocked;
            public int maxLevel;
            public int curLevel;
            public string series;
            public string series_icon;
            public string name;
            public int[] style;
            public int[] fire;
            public int[] fury;
            public string[] fireAudio;
            public string[] furyAudio;
            public List<int[]> effect;
            public List<Level> levels;
        }

        public class Fish
        {
            public int fishId;
            /// <summary>The resource (view) the fish uses when it differs from its id; 0 = its own.</summary>
            public int resId;
            public string fishName;
            public float fishType;
            public int fishValue;
            public int score;
            public int[] scoreMultiples;
            public int[] dieEffect;
            public int[] moneyEffect;
        }

        /// <summary>Forging the weapon current_weapon into weapon_unlock.</summary>
        public class Forge
        {
            public int current_weapon;
            public int weapon_unlock;
            public int weapon_lvl;
            public int diamond;
            public int purplecrystal;
            public int bluecrystal;
            public int yellowcrystal;
            public int redcrystal;
            public int rawcrystal;
            public int eldstone;
            public int score_multiple;
        }

        /// <summary>The arena bonus a forged weapon gives, from the forge that made it.</summary>
        public class WeaponForge
        {
            public int weaponId;
            public int scoreMultiple;
        }

        /// <summary>A daily quest; the reward boxes use quest_id (box number) and active_value.</summary>
        public class DailyQuest
        {
            public int quest_id;
            public string quest_description;
            public int quest_activevalue;
            public int quest_goal;
            public int quest_available;
            public string quest_icon;
            public int active_value;
        }

        public class Paotai
        {
            public int id;
            public int item_id;
            public string name;
            public string obtain;
            public string weapon_key;
            public string weapon2_key;
            public string weapon_icon;
        }

        public class WeaponUnlock
        {
            public int weaponId;
            public int nextWeaponId;
            public int unlockCost;
            public int unlockAward;
        }

        public class ConfigWing
        {
            public int wingId;
            public string wingPicture;
        }

        public class ConfigAchievement
        {
            public string id;
            public string title;
            public string desc;
            public string target;
        }

        public class ConfigCompetitionReward
        {
            public int rank;
            public int reward_type;
            public int reward_number;
        }

        public class ConfigLotteryPrize
        {
            public int type;
            public long num;
            public string icon;
        }

        /// <summary>A lottery grade; prizes are keyed "prize1", "prize2"...</summary>
        public class ConfigLottery
        {
            public int grade;
            public Dictionary<string, ConfigLotteryPrize> prizes;
        }

        public class ConfigBossEffect
        {
            public int fishResId;
            public float explodeTime;
            public float extendExplodeTime;
            public float roundTime;
            public float extendRoundTime;
            public float explodeFishDieDelayTime;
            public float extendExplodeFishDieDelayTime;
            public string effectPrefab;
            public string explodePrefab;
            public string carrierPrefab;
            public string carrierBallPrefab;
            public string extendEffectPrefab;
            public string screenEdgeEffect;
            public List<int> dropItemId;
        }

        /// <summary>The egg item of a hatch tier (egg id / 1000).</summary>
        public class ConfigEgg
        {
            public int tier;
            public int itemId;
        }

        static bool loaded;
        static Dictionary<string, string> strings;
        static Dictionary<int, Item> items;
        static Dictionary<int, Weapon> weapons;
        static Dictionary<int, WeaponUnlock> weaponUnlocks;
        static Dictionary<int, Forge> forges;
        static Dictionary<int, WeaponForge> weaponForges;
        static List<Cannon> cannons;
        static Dictionary<int, Fish> fishes;
        static List<Paotai> paotais;
        static List<ConfigWing> wings;
        static Dictionary<string, ConfigAchievement> achievements;
        static Dictionary<int, ConfigCompetitionReward> arenaRewards;
        static Dictionary<int, DailyQuest> dailyQuests;
        static Dictionary<int, DailyQuest> dailyQuestRewards;
        static Dictionary<int, ConfigLottery> lotteries;
        static Dictionary<int, ConfigBossEffect> bossEffects;
        static Dictionary<int, ConfigEgg> eggs;

        /// <summary>
        /// Reads every table again from the "config" bundle. A missing table is logged by the
        /// loader and left empty.
        /// </summary>
        public static void Reload()
        {
            strings = JsonConvert.DeserializeObject<Dictionary<string, string>>(Asset.LoadText("strings") ?? "{}");
            items = Index(Table<Item>("item"), r => r.itemId);
            weapons = Index(Table<Weapon>("weapon"), r => r.weaponId);
            weaponUnlocks = Index(Table<WeaponUnlock>("weapon_unlock"), r => r.weaponId);
            var forgeRows = Table<Forge>("forge");
            forges = Index(forgeRows, r => r.current_weapon);
            weaponForges = new Dictionary<int, WeaponForge>();
            foreach (var f in forgeRows)
                weaponForges[f.weapon_unlock] = new WeaponForge { weaponId = f.weapon_unlock, scoreMultiple = f.score_multiple };
            cannons = Table<Cannon>("cannon");
            fishes = Index(Table<Fish>("fish"), r => r.fishId);
            paotais = Table<Paotai>("paotai");
            wings = Table<ConfigWing>("wing");
            achievements = Index(Table<ConfigAchievement>("achievement"), r => r.id);
            arenaRewards = Index(Table<ConfigCompetitionReward>("competition_reward"), r => r.rank);
            dailyQuests = Index(Table<DailyQuest>("daily_quest"), r => r.quest_id);
            dailyQuestRewards = Index(Table<DailyQuest>("daily_quest_reward"), r => r.quest_id);
            lotteries = Index(Table<ConfigLottery>("lottery"), r => r.grade);
            bossEffects = Index(Table<ConfigBossEffect>("boss_effect"), r => r.fishResId);
            eggs = Index(Table<ConfigEgg>("egg"), r => r.tier);
            loaded = true;
        }

        static void Load()
        {
            if (!loaded)
                Reload();
        }

        static List<T> Table<T>(string name)
        {
            string text = Asset.LoadText(name);
            return text == null ? new List<T>() : JsonConvert.DeserializeObject<List<T>>(text) ?? new List<T>();
        }

        static Dictionary<K, T> Index<K, T>(List<T> rows, System.Func<T, K> key)
        {
            var map = new Dictionary<K, T>();
            foreach (var row in rows)
                map[key(row)] = row;
            return map;
        }

        static T Find<K, T>(ref Dictionary<K, T> map, K key) where T : class
        {
            Load();
            return key != null && map.TryGetValue(key, out T row) ? row : null;
        }

        /// <summary>The text of a string key; an unknown key is returned as it is.</summary>
        public static string Str(string key)
        {
            Load();
            if (key == null)
                return "";
            return strings.TryGetValue(key, out string text) ? text : key;
        }

        public static Item GetItem(int itemId)
        {
            return Find(ref items, itemId);
        }

        /// <summary>
        /// The client item id of a server item name: chip 101, diamond 102, medal or coupon 103,
        /// conch 108, "item:1NNNN" (or "item:NNNN") item NNNN; 0 for anything else.
        /// </summary>
        public static int GetItemId(string name)
        {
            if (string.IsNullOrEmpty(name))
                return 0;
            switch (name)
            {
                case "chip":
                case "user:chip":
                    return 101;
                case "diamond":
                case "user:diamond":
                    return 102;
                case "medal":
                case "user:medal":
                case "coupon":
                case "user:coupon":
                    return 103;
                case "conch":
                case "user:conch":
                    return 108;
            }
            if (!name.StartsWith("item:"))
                return 0;
            string digits = name.Substring(5);
            if (digits.Length == 5 && digits[0] == '1')
                digits = digits.Substring(1);
            return int.TryParse(digits, out int id) ? id : 0;
        }

        public static string GetItemIcon(int itemId)
        {
            Item item = GetItem(itemId);
            return item != null ? item.icon : "";
        }

        public static string GetItemIcon(string name)
        {
            return GetItemIcon(GetItemId(name));
        }

        /// <summary>The item a weapon item gives when used from the bag.</summary>
        public static int GetServeId(int itemId)
        {
            Item item = GetItem(itemId);
            return item != null ? item.serve_id : 0;
        }

        public static Weapon GetWeapon(int weaponId)
        {
            return Find(ref weapons, weaponId);
        }

        /// <summary>The gold one shot of the weapon costs; 0 for an unknown weapon.</summary>
        public static int GetWeaponCost(int weaponId)
        {
            Weapon weapon = GetWeapon(weaponId);
            return weapon != null ? weapon.weaponCost : 0;
        }

        /// <summary>How the weapon unlocks the next one; null for the last one.</summary>
        public static WeaponUnlock GetWeaponUnlock(int weaponId)
        {
            return Find(ref weaponUnlocks, weaponId);
        }

        /// <summary>Forging from the weapon; null when it cannot be forged.</summary>
        public static Forge GetForge(int weaponId)
        {
            return Find(ref forges, weaponId);
        }

        /// <summary>The bonus of a weapon made by forging; null for a weapon not made so.</summary>
        public static WeaponForge GetWeaponForge(int weaponId)
        {
            return Find(ref weaponForges, weaponId);
        }

        public static List<Cannon> GetCannons()
        {
            Load();
            return cannons;
        }

        public static Cannon GetCannon(int cannonId)
        {
            Load();
            return cannons.Find(c => c.cannonId == cannonId);
        }

        public static Fish GetFish(int fishId)
        {
            return Find(ref fishes, fishId);
        }

        public static List<Paotai> GetAllPaotai()
        {
            Load();
            return paotais;
        }

        public static Paotai GetPaotai(int id)
        {
            Load();
            return paotais.Find(p => p.id == id);
        }

        public static List<ConfigWing> GetConfigWings()
        {
            Load();
            return wings;
        }

        public static ConfigWing GetConfigWing(int wingId)
        {
            Load();
            return wings.Find(w => w.wingId == wingId);
        }

        public static ConfigAchievement GetAchievement(string id)
        {
            return Find(ref achievements, id);
        }

        /// <summary>The reward of an arena reward tier (1-3 the top ranks, then 4, 5, 6).</summary>
        public static ConfigCompetitionReward GetArenaReward(int rank)
        {
            return Find(ref arenaRewards, rank);
        }

        public static DailyQuest GetDailyQuest(int questId)
        {
            return Find(ref dailyQuests, questId);
        }

        /// <summary>The reward box of that number (1-5) with the activeness it needs.</summary>
        public static DailyQuest GetDailyQuestReward(int box)
        {
            return Find(ref dailyQuestRewards, box);
        }

        public static ConfigLottery GetLottery(int grade)
        {
            return Find(ref lotteries, grade);
        }

        static ConfigLotteryPrize GetLotteryPrize(int grade, string prize)
        {
            ConfigLottery lottery = GetLottery(grade);
            if (lottery == null || lottery.prizes == null || prize == null)
                return null;
            return lottery.prizes.TryGetValue(prize, out ConfigLotteryPrize p) ? p : null;
        }

        /// <summary>The item id of a lottery prize ("prize1"...), 0 if there is none.</summary>
        public static int GetLotterPrize(int grade, string prize)
        {
            ConfigLotteryPrize p = GetLotteryPrize(grade, prize);
            return p != null ? p.type : 0;
        }

        public static string GetLotteryPrizeIcon(int grade, string prize)
        {
            ConfigLotteryPrize p = GetLotteryPrize(grade, prize);
            return p != null ? p.icon : "";
        }

        public static long GetLotteryPrizeNum(int grade, string prize)
        {
            ConfigLotteryPrize p = GetLotteryPrize(grade, prize);
            return p != null ? p.num : 0;
        }

        public static ConfigBossEffect GetConfigBossEffect(int fishResId)
        {
            return Find(ref bossEffects, fishResId);
        }

        /// <summary>The egg item of a hatch egg id (its tier is the id / 1000); 0 if unknown.</summary>
        public static int GetConfigEggId(int eggId)
        {
            ConfigEgg egg = Find(ref eggs, eggId / 1000);
            return egg != null ? egg.itemId : 0;
        }
    }
}
