/*
 * Parses the static hatch configuration. From "res" it reads the egg drop count, then three
 * optional parts. "egg_tips" maps a numeric key to a list of reward and probability pairs.
 * "mature" fills matureInfoDict keyed by star. "unlock_prices" lists slot unlock costs in array
 * order. Each of these collections stays null when its part is absent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgStaticHatchInfo : MsgBase
    {
        public int gameId;
        public int code;
        public int userId;
        public Dictionary<int, MatureInfo> matureInfoDict;
        public Dictionary<int, HatchTaskConfigInfo> hatchTaskInfoDict;
        public List<UnclockHatchPosConfig> unclockHatchPosConfigs;
        public Dictionary<int, List<EggTips>> eggTipsDict; //等级获得piot icebreaker 的概率
        public int eggDropTimes;//爆蛋的次数
        public MsgStaticHatchInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            code = Int(result, "code", 0);
            JObject res = (JObject)result.GetValue("res");
            eggDropTimes = Int(res, "egg_drop_times", 0);

            JObject obj1= (JObject)res.GetValue("egg_tips");

            if (obj1 != null)
            {
                IEnumerator<KeyValuePair<string, JToken>> EggEnumerator = obj1.GetEnumerator();
                eggTipsDict = new Dictionary<int, List<EggTips>>();
                while (EggEnumerator.MoveNext())
                {
                    // Keys must parse as int or int.Parse throws.
                    int index = int.Parse(EggEnumerator.Current.Key);
                    // The raw string passes through Config.Str and is split on '|' into entries.
                    // Each entry is then split on the full-width colon '：', not the ASCII ':'. For
                    // example, "A：10%|B：90%" gives two EggTips.
                    string eggInfos = Config.Str((string)EggEnumerator.Current.Value);
                    string[] eggInfos_Eggs = eggInfos.Split('|');
                    List<EggTips> eggTipsInfolist = new List<EggTips>();
                    for (int i = 0; i < eggInfos_Eggs.Length; i++)
                    {
                        EggTips eggTips = new EggTips();
                        eggTips.reward = eggInfos_Eggs[i].Split('：')[0];
                        // An entry without the full-width colon has no second piece, so indexing
                        // [1] throws.
                        eggTips.probability = eggInfos_Eggs[i].Split('：')[1];
                        eggTipsInfolist.Add(eggTips);
                    }
                    eggTipsDict.Add(index, eggTipsInfolist);
                }
             }
            JArray mature = (JArray)res.GetValue("mature");
            if (mature != null)
            {
                matureInfoDict = new Dictionary<int, MatureInfo>();
                for (int i = 0; i < mature.Count; i++)
                {

                    JObject member = (JObject)mature[i];
                    MatureInfo matureInfo = new MatureInfo();
                    matureInfo.cost_count = Int(member, "cost_count", 0);
                    matureInfo.star = Int(member, "star", 0);
                    // Any cost_type other than "chip", including a missing one, maps to
                    // HatchCostType.currency.
                    matureInfo.cost_type = String(member, "cost_type", "").Equals("chip") ? HatchCostType.chip : HatchCostType.currency;
                    matureInfo.synthesize_cost = Int(member, "synthesize_cost", 0);
                    // Entries are keyed by star; two entries with the same star make
                    // Dictionary.Add throw.
                    matureInfoDict.Add(matureInfo.star, matureInfo);
                }
            }
            JArray unclockPrices = (JArray)res.GetValue("unlock_prices");
            if (unclockPrices != null)
            {
                unclockHatchPosConfigs = new List<UnclockHatchPosConfig>();
                for (int i = 0; i < unclockPrices.Count; i++)
                {
                    JObject member = (JObject)unclockPrices[i];
                    UnclockHatchPosConfig unclockHatchPosConfig = new UnclockHatchPosConfig();
                    // The price's "count" field is stored as conch_count.
                    unclockHatchPosConfig.conch_count = Int(member, "count", 0);
                    unclockHatchPosConfigs.Add(unclockHatchPosConfig);
                }
            }
        }
        /// <summary>
        /// Maps "user:chip" to 101 and "user:diamond" to 102. Any other string gives the int parsed
        /// from the four characters at index 6.
        /// </summary>
        int GetRewardId(string reward_str)
        {
            if (reward_str.Equals("user:chip"))
            {
                return 101;
            }
            else if (reward_str.Equals("user:diamond"))
            {
                return 102;
            }
            else
            {
                return int.Parse(reward_str.Substring(6, 4));
            }
        }
    }
}
