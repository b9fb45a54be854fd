/*
 * Builds ranking tables from a lobby ranking reply. The 'result' object gives the game, the user
 * and the rank key. Each element of its 'tabs' array becomes one Tabs entry, in array order. A tab
 * holds its type labels, the player's own rank and score, and a list of ranked entries, each with
 * a nested detail record. The nested dictionaries use fixed literal keys rather than keys taken
 * from the data, so readers fetch them by the names used here.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;

    public class MsgLobbyRanking : MsgBase
    {
        public int gameId;
        public string rankKey;
        public List<MsgLobbyRanking.Tabs> tabs = new List<MsgLobbyRanking.Tabs>();
        public int userId;

        public MsgLobbyRanking(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            this.gameId = base.Int(jobj, "gameId", 0);
            this.userId = base.Int(jobj, "userId", 0);
            this.rankKey = base.String(jobj, "rankKey", "");
            // 'tabs' is dereferenced without a presence check, so the reply must contain the
            // array. An empty array leaves tabs empty.
            JArray array = (JArray) jobj.GetValue("tabs");
            int num = 0;
            while (num < array.Count)
            {
                JObject jobj1 = (JObject) array[num];
                MsgLobbyRanking.Tabs item = new MsgLobbyRanking.Tabs();
                item.rankId = base.String(jobj1, "rankId", "");
                item.issueNum = base.String(jobj1, "issueNum", "");
                item.name = base.String(jobj1, "name", "");
                JObject obj3 = (JObject) jobj1.GetValue("type");
                // After parsing, type holds exactly these two keys, so readers can index them
                // directly.
                item.type.Add("rankValueIcon", base.String(obj3, "rankValueIcon", ""));
                item.type.Add("typeName", base.String(obj3, "typeName", ""));
                JObject obj4 = (JObject) jobj1.GetValue("myself");
                MsgLobbyRanking.Tabs.Myself myself = new MsgLobbyRanking.Tabs.Myself();
                myself.rank = base.Int(obj4, "rank", 0);
                myself.score = base.String(obj4, "score", "");
                // myself holds a single entry, under the key 'myself'.
                item.myself.Add("myself", myself);
                // Each tab must also carry a 'rankDatas' array. Entries keep the server's order
                // and are not re-sorted by rank.
                JArray array2 = (JArray) jobj1.GetValue("rankDatas");
                int index = 0;
                while (index < array2.Count)
                {
                    JObject obj5 = (JObject) array2[index];
                    MsgLobbyRanking.Tabs.RankDatas datas = new MsgLobbyRanking.Tabs.RankDatas();
                    datas.rank = base.Int(obj5, "rank", 0);
                    datas.rankPic = base.String(obj5, "rankPic", "");
                    datas.userId = base.Int(obj5, "userId", 0);
                    JObject jobj2 = (JObject) obj5.GetValue("detail");
                    MsgLobbyRanking.Tabs.RankDatas.Detail detail = new MsgLobbyRanking.Tabs.RankDatas.Detail();
                    detail.name = base.String(jobj2, "name", "");
                    detail.headUrl = base.String(jobj2, "headUrl", "");
                    detail.rankValue = base.String(jobj2, "rankValue", "");
                    detail.uLv = base.Int(jobj2, "uLv", 0);
                    detail.vipLv = base.Int(jobj2, "vipLv", 0);
                    // detail likewise holds one entry, keyed 'detail'.
                    datas.detail.Add("detail", detail);
                    item.rankDatas.Add(datas);
                    index++;
                }
                this.tabs.Add(item);
                num++;
            }
        }

        /// <summary>
        /// One ranking tab, filled from one element of the 'tabs' array.
        /// </summary>
        public class Tabs
        {
            public string rankId;
            public string issueNum;
            public string name;
            public Dictionary<string, string> type = new Dictionary<string, string>();
            /// <summary>
            /// This is a dictionary with one fixed key rather than a direct field. After parsing it
            /// holds exactly one Myself.
            /// </summary>
            public Dictionary<string, MsgLobbyRanking.Tabs.Myself> myself = new Dictionary<string, MsgLobbyRanking.Tabs.Myself>();
            public List<MsgLobbyRanking.Tabs.RankDatas> rankDatas = new List<MsgLobbyRanking.Tabs.RankDatas>();

            public class Myself
            {
                public int rank;
                /// <summary>
                /// The score is kept as the text returned by String and is not parsed to a number.
                /// </summary>
                public string score;
            }

            public class RankDatas
            {
                public int rank;
                public string rankPic;
                public int userId;
                /// <summary>
                /// After parsing, this holds exactly one Detail, under the key 'detail'.
                /// </summary>
                public Dictionary<string, MsgLobbyRanking.Tabs.RankDatas.Detail> detail = new Dictionary<string, MsgLobbyRanking.Tabs.RankDatas.Detail>();

                public class Detail
                {
                    public string name;
                    public string headUrl;
                    public int uLv;
                    public int vipLv;
                    public string rankValue;
                }
            }
        }
    }
}
