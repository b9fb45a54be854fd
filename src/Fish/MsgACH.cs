/*
 * Turns achievement server replies into plain objects. Each constructor reads the reply's "result"
 * object and copies fields through the MsgBase helpers. MsgAchievementInfo builds the panel from
 * four parts: the main and sub category lists, an optional legend entry, and every achievement
 * row, with each row also indexed by its sub id. Rows arrive as positional string arrays, and the
 * id in each row selects a Config.GetAchievement entry that supplies title, desc and longDesc.
 * MsgAchievementReward reuses the same AchieveDetail shape for the replacement achievement and
 * maps reward names to item ids. MsgAchievementUnlock and MsgAchievementOpen each carry a single
 * event.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Parses the achievement panel. Entries whose id has no Config.GetAchievement entry are
    /// skipped, and an unknown legend id leaves legend null.
    /// </summary>
    public class MsgAchievementInfo : MsgBase
    {
        /// <summary>
        /// One entry of ret.main_list. Its name goes through Config.Str rather than being stored as
        /// the raw server text.
        /// </summary>
        public class AchieveMain
        {
            public string name;
            public int main_id;
            public float process;
            public float total;
            public string achievement_icon;
            public int main_reward_id;
            public MsgCommonItem reward;
        }

        public class AchieveSub
        {
            /// <summary>
            /// One achievement row, shared by the panel list, the legend slot and
            /// MsgAchievementReward.achieveDetail. In every place it is built, title, desc and
            /// longDesc come from Config.ConfigAchievement, never from the server data.
            /// </summary>
            public class AchieveDetail
            {
                public long achievement_id;
                public int achievement_point;
                public string title;
                public long process;
                public long total;
                public string icon;
                public int state;
                public string desc;
                public int count;
                /// <summary>
                /// List rows and reward details cut this value to its first 10 characters when it
                /// is longer. MsgAchievementReward instead blanks it when it has 10 or fewer
                /// characters.
                /// </summary>
                public string completions_date;
                public int itemId;
                public int subId;
                public string longDesc;
            }

            public string name;
            public int sub_id;
            public int main_id;
            public List<AchieveDetail> achieveDetails = new List<AchieveDetail>();
        }

        public int main_id;//成就大项id
        public int sub_id;//成就小项id
        public int gameId;
        public int active_achievement_id;
        public AchieveSub.AchieveDetail legend;
        public List<AchieveMain> achieveMains;
        public List<AchieveSub> achieveSubs;
        /// <summary>
        /// Every achievement_list row whose id has a config entry, in server order. The same row
        /// objects are shared by reference with detailsDict.
        /// </summary>
        public List<AchieveSub.AchieveDetail> mainAchieveDetails;
        /// <summary>
        /// The same rows grouped by subId. A sub id with no known rows has no key, so reading it
        /// directly with the indexer throws.
        /// </summary>
        public Dictionary<int, List<AchieveSub.AchieveDetail>> detailsDict;
        /// <summary>
        /// Parts are read in this order: legend, main_list, sub_list, achievement_list. When
        /// main_list or sub_list is absent or empty, achieveMains or achieveSubs stays null.
        /// </summary>
        public MsgAchievementInfo(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            gameId = Int(result, "gameId");
            JObject ret = (JObject)result["ret"];
            main_id = Int(ret, "main_id");
            sub_id = Int(ret, "active_sub_id", 1);
            active_achievement_id = Int(ret, "active_achievement_id");

            // legend uses the same positional layout as an achievement_list row. Only Count > 0 is
            // checked, but indices up to 11 are read, so the array must hold at least 12 elements.
            JArray legendJarr = (JArray)ret["legend"];
            if (legendJarr != null && legendJarr.Count > 0)
            {
                Config.ConfigAchievement config = Config.GetAchievement((string)legendJarr[0]);
                // An unknown legend id leaves legend null; main_list, sub_list and
                // achievement_list are still parsed.
                if (config != null)
                {
                    // Elements 2 and 7 are not read. Every numeric element is a string parsed with
                    // long.Parse or int.Parse, which throws on non-numeric text. completions_date
                    // is stored here without the 10-character cut used for list rows.
                    AchieveSub.AchieveDetail detail = new AchieveSub.AchieveDetail()
                    {
                        achievement_id = long.Parse((string)legendJarr[0]),
                        achievement_point = int.Parse((string)legendJarr[1]),
                        title = config.title,
                        process = long.Parse((string)legendJarr[3]),
                        total = long.Parse((string)legendJarr[4]),
                        icon = (string)legendJarr[5],
                        state = int.Parse((string)legendJarr[6]),
                        desc = config.desc,
                        completions_date = (string)legendJarr[8],
                        count = int.Parse((string)legendJarr[9]),
                        itemId = int.Parse((string)legendJarr[10]),
                        subId = int.Parse((string)legendJarr[11]),
                        longDesc = config.target,
                    };
                    legend = detail;
                }
            }

            JArray mainListJarr = (JArray)ret["main_list"];
            if(mainListJarr != null && mainListJarr.Count > 0)
            {
                achieveMains = new List<AchieveMain>();
                foreach (JObject mainObj in mainListJarr)
                {
                    AchieveMain main = new AchieveMain();
                    main.name = Config.Str(String(mainObj, "name"));
                    main.main_id = Int(mainObj, "main_id");
                    main.process = Float(mainObj, "process");
                    main.total = Float(mainObj, "total");
                    main.main_reward_id = Int(ret, "main_reward_id", 3554);
                    main.achievement_icon = String(mainObj, "achievement_icon");
                    
                    achieveMains.Add(main);
                }
            }

            JArray subsJarr = (JArray)ret["sub_list"];
            if(subsJarr != null && subsJarr.Count > 0)
            {
                achieveSubs = new List<AchieveSub>();
                foreach (JObject subObj in subsJarr)
                {
                    AchieveSub sub = new AchieveSub();
                    sub.name = Config.Str(String(subObj, "name"));
                    sub.sub_id = Int(subObj, "sub_id");
                    sub.main_id = Int(subObj, "main_id");
                    achieveSubs.Add(sub);
                }
            }

            // These collections are created before the array check, so consumers get empty
            // collections rather than null when achievement_list is missing or empty.
            detailsDict = new Dictionary<int, List<AchieveSub.AchieveDetail>>();
            mainAchieveDetails = new List<AchieveSub.AchieveDetail>();
            List<AchieveSub.AchieveDetail> openDetails = new List<AchieveSub.AchieveDetail>();
            JArray detailsJarr = (JArray)ret["achievement_list"];
            if(detailsJarr != null && detailsJarr.Count > 0)
            {
                for (int i = 0; i < detailsJarr.Count; ++i)
                {
                    // Each row is indexed by position: 0 id, 1 point, 3 process, 4 total, 5 icon,
                    // 6 state, 8 completion text, 9 count, 10 item id, 11 sub id. Elements 2 and 7
                    // are skipped.
                    JArray detailJarr = (JArray)detailsJarr[i];
                    AchieveSub.AchieveDetail detail = new AchieveSub.AchieveDetail();
                    
                    // A row with no config entry is dropped from both mainAchieveDetails and
                    // detailsDict, so the two collections always hold the same rows.
                    Config.ConfigAchievement config = Config.GetAchievement((string)detailJarr[0]);
                    if(config != null)
                    {
                        detail.achievement_id = long.Parse((string)detailJarr[0]);
                        detail.achievement_point = int.Parse((string)detailJarr[1]);
                        detail.title = config.title;
                        detail.process = long.Parse((string)detailJarr[3]);
                        detail.total = long.Parse((string)detailJarr[4]);
                        detail.icon = (string)detailJarr[5];
                        detail.state = int.Parse((string)detailJarr[6]);
                        detail.desc = config.desc;
                        detail.completions_date = (string)detailJarr[8];
                        detail.count = int.Parse((string)detailJarr[9]);
                        detail.itemId = int.Parse((string)detailJarr[10]);
                        detail.subId = int.Parse((string)detailJarr[11]);
                        detail.longDesc = config.target;

                        // Keeps only the leading 10 characters, so a 19-character value becomes
                        // its first 10. Values of 10 characters or fewer are left unchanged.
                        if (detail.completions_date.Length > 10)
                        {
                            detail.completions_date = detail.completions_date.Substring(0, 10);
                        }

                        mainAchieveDetails.Add(detail);

                        // The first row for a sub id creates its list, and later rows append to
                        // it, so each list keeps the server's array order.
                        if (detailsDict.ContainsKey(detail.subId))
                        {
                            detailsDict[detail.subId].Add(detail);
                        }
                        else
                        {
                            List<AchieveSub.AchieveDetail> details = new List<AchieveSub.AchieveDetail>();
                            details.Add(detail);
                            detailsDict[detail.subId] = details;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// If code is nonzero, parsing stops after gameId, code and addAchievementPoint, leaving
    /// achieveDetail and rewards null. An unknown replace_show achievement id stops parsing the
    /// same way and also leaves curAchievementId at 0.
    /// </summary>
    public class MsgAchievementReward : MsgBase
    {
        public int gameId;
        public int code;
        public long curAchievementId;
        public int addAchievementPoint;
        public int replaceRewardId;
        public List<MsgGiftItem> rewards;
        public MsgAchievementInfo.AchieveSub.AchieveDetail achieveDetail;
        public MsgAchievementReward(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            gameId = Int(result, "gameId");
            code = Int(result, "code");
            addAchievementPoint = Int(result, "achievemtnt_point");
            if (code != 0)
            {
                return;
            }

            JObject replaceShowJO = (JObject)result["replace_show"];
            // replace_show.achievement_id selects the config entry. The detail fields below are
            // read from replace_show by key, not by position as in MsgAchievementInfo rows.
            Config.ConfigAchievement config = Config.GetAchievement(String(replaceShowJO, "achievement_id"));
            if(config == null)
            {
                return;
            }
            MsgAchievementInfo.AchieveSub.AchieveDetail detail = new MsgAchievementInfo.AchieveSub.AchieveDetail()
            {
                achievement_point = Int(replaceShowJO, "achievement_point"),
                title = config.title,
                icon = String(replaceShowJO, "icon"),
                process = Long(replaceShowJO, "process"),
                total = Long(replaceShowJO, "total"),
                state = Int(replaceShowJO, "state"),
                desc = config.desc,
                completions_date = String(replaceShowJO, "completions_date"),
                achievement_id = Long(replaceShowJO, "achievement_id"),
                count = Int(replaceShowJO, "count"),
                itemId = Int(replaceShowJO, "client_kindId"),
                subId = Int(replaceShowJO, "sub_id"),
                longDesc = config.target
            };
            // Values longer than 10 characters are cut to their first 10. Anything of 10
            // characters or fewer is replaced with an empty string.
            if (detail.completions_date.Length > 10)
            {
                detail.completions_date = detail.completions_date.Substring(0, 10);
            }
            else
            {
                detail.completions_date = "";
            }
            achieveDetail = detail;
            // Both early returns come before achieveDetail and curAchievementId are set, so either
            // both are filled or both stay at their defaults.
            curAchievementId = Long(replaceShowJO, "old_achievement_id");
            JArray rewardsJarr = (JArray)result["rewards"];
            if(rewardsJarr != null && rewardsJarr.Count > 0)
            {
                // Each reward name maps to an id passed to MsgGiftItem. user:chip gives 101 and
                // user:diamond gives 102. Any other name is split at ':' and its second part is
                // parsed, with values above 10000 reduced by 10000. For example, item:10035 yields
                // 35 and item:35 stays 35. A name without ':' throws, and rewards stays null when
                // the array is missing or empty.
                int roomId = 0;
                rewards = new List<MsgGiftItem>();
                for (int i = 0; i < rewardsJarr.Count; ++i)
                {
                    JObject rewardJO = (JObject)rewardsJarr[i];
                    int count = Int(rewardJO, "count");
                    string name = String(rewardJO, "name");
                    if (name.Equals("user:chip"))
                    {
                        roomId = 101;
                    }
                    else if (name.Equals("user:diamond"))
                    {
                        roomId = 102;
                    }
                    else
                    {
                        int id = int.Parse(name.Split(':')[1]);
                        roomId = id > 10000 ? id - 10000 : id;
                    }
                    MsgGiftItem reward = new MsgGiftItem(roomId, count);
                    rewards.Add(reward);
                }
            }
        }
    }

    /// <summary>
    /// ids, points and icon come from result.ret, while gameId comes from result itself. title
    /// passes through Config.Str before being stored.
    /// </summary>
    public class MsgAchievementUnlock : MsgBase
    {
        public int main_id;
        public int sub_id;
        public int gameId;
        public long active_achievement_id;
        public int achievement_point;
        public string title;
        public string icon;
        public MsgAchievementUnlock(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            JObject ret = (JObject)result["ret"];

            gameId = Int(result, "gameId");
            main_id = Int(ret, "main_id");
            sub_id = Int(ret, "sub_id");
            active_achievement_id = Long(ret, "active_achievement_id");
            achievement_point = Int(ret, "achievement_point");
            title = Config.Str(String(ret, "title"));
            icon = String(ret, "icon");
        }
    }

    /// <summary>
    /// The constructor ignores obj, so an instance holds no parsed fields of its own.
    /// </summary>
    public class MsgAchievementOpen : MsgBase
    {
        public MsgAchievementOpen(JObject obj)
        {

        }
    }
}
