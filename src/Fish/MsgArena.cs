/*
 * Parses arena server replies; each constructor reads fields from the reply's result object
 * through the MsgBase helpers. Arrays of objects are copied into nested classes in server order.
 * MsgArenaInfo treats weekCp and rkLst as optional, while the other constructors that read arrays
 * need them present and throw on a missing key. MsgArenaReward and MsgArenaRewardList also turn
 * reward names or reward maps into ids and counts.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	public class MsgArenaFamous : MsgBase
    {
        public class Lst
        {
            public string nm;
            public int uid;
            public int s;
            public string wks;
            public string wke;
            public string purl;
        }

        public int gameId;
        public int roomId;
        public List<Lst> lst = new List<Lst>();
		/// <summary>
		/// lst must be present. Each element is copied field by field into a Lst, in server order.
		/// </summary>
		public MsgArenaFamous(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            gameId = Int(result, "gameId");
            roomId = Int(result, "roomId");
            JArray lstJarr = (JArray)result["lst"];
            for(int i = 0; i < lstJarr.Count; ++i)
            {
                Lst lstData = new Lst();
                JObject lstJo = (JObject)lstJarr[i];
                lstData.nm = String(lstJo, "nm");
                lstData.wks = String(lstJo, "wks");
                lstData.wke = String(lstJo, "wke");
                lstData.uid = Int(lstJo, "uid");
                lstData.s = Int(lstJo, "s");
                lstData.purl = String(lstJo, "purl");
                lst.Add(lstData);
            }
        }

    }

    public class MsgArenaInfo : MsgBase
    {
        public class RkLst
        {
            public int rk;
            public int s;
            public string nm;
        }

        public int gameId;
        public int roomId;
        public int score;
        public int rank;
        public int state;
        public int stime;
        public int etime;
        public string type;
        public int fee;
        public int svTime;
        /// <summary>
        /// Holds at most the two keys nm and s, and only when result contains a weekCp object.
        /// Values are stored as JToken, so a reader must convert them back to string or int.
        /// </summary>
        public Dictionary<string, JToken> weekCp = new Dictionary<string, JToken>();
        public List<RkLst> rkLst = new List<RkLst>();
        public MsgArenaInfo(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            gameId = Int(result, "gameId");
            roomId = Int(result, "roomId");
            score = Int(result, "score");
            rank = Int(result, "rank");
            state = Int(result, "state");
            stime = Int(result, "stime");
            etime = Int(result, "etime");
            fee = Int(result, "fee");
            svTime = Int(result, "svTime");
            type = String(result, "type");
            // Both sections are optional here: when they are absent, weekCp and rkLst stay empty
            // but not null.
            if(result["weekCp"] != null)
            {
                JObject weekCpJo = (JObject)result["weekCp"];
                weekCp.Add("nm", String(weekCpJo, "nm"));
                weekCp.Add("s", Int(weekCpJo, "s"));
            }

            if(result["rkLst"] != null)
            {
                JArray rkLstJarr = (JArray)result["rkLst"];
                for(int i = 0; i < rkLstJarr.Count; ++i)
                {
                    JObject rkLstJo = (JObject)rkLstJarr[i];
                    RkLst rkLstData = new RkLst();
                    rkLstData.rk = Int(rkLstJo, "rk");
                    rkLstData.s = Int(rkLstJo, "s");
                    rkLstData.nm = String(rkLstJo, "nm");
                    rkLst.Add(rkLstData);
                }
            }
        }
    }

    public class MsgArenaList : MsgBase
    {
        public class Rooms
        {
            public int rid;
            public string sceneName;
            public string type;
        }
        public int gameId;
        public List<Rooms> rooms = new List<Rooms>();
        /// <summary>
        /// rooms must be present. Each element becomes a Rooms entry with rid, sceneName and type.
        /// </summary>
        public MsgArenaList(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            gameId = Int(result, "gameId");
            JArray roomsJO = (JArray)result["rooms"];
            for(int i = 0; i < roomsJO.Count; ++i)
            {
                Rooms room = new Rooms();
                JObject roomJO = (JObject)roomsJO[i];
                room.rid = Int(roomJO, "rid");
                room.sceneName = String(roomJO, "sceneName");
                room.type = String(roomJO, "type");
                rooms.Add(room);
            }
        }
    }

    public class MsgArenaMatchResult : MsgBase
    {
        public int gameId;
        public int roomId;
        public int rank;
        public int score;
        public int vipAdd;
        public int weaponAdd;
        public int artifactAdd;
        public int totalScore;
        public int topScore;
        public int reason;
        public MsgArenaMatchResult(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            // reason is read first and passes -1 as the helper's third argument. The other fields
            // are read with no extra argument.
            reason = Int(result, "reason", -1);
            gameId = Int(result, "gameId");
            roomId = Int(result, "roomId");
            rank = Int(result, "rank");
            score = Int(result, "score");
            vipAdd = Int(result, "vipAdd");
            weaponAdd = Int(result, "weaponAdd");
            artifactAdd = Int(result, "artifactAdd");
            totalScore = Int(result, "totalScore");
            topScore = Int(result, "topScore");
        }
    }

    public class MsgArenaReward : MsgBase
    {
        public int gameId;
        public int userId;
        public int reason;
        public List<MsgGiftItem> reward = new List<MsgGiftItem>();
        public MsgArenaReward(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            reason = Int(result, "reason");
            // reward must be present. Each name maps to an id for MsgGiftItem: user:diamond gives
            // 102, user:chip 101, and user:medal and user:coupon both 103. A name starting with
            // item takes four characters starting at the second character after ':', so item:11234
            // gives 11234.Substring(1,4), which is 1234. That part throws if it has fewer than 5
            // characters, and any other name keeps id 0 but is still added.
            JArray rewardJO = (JArray)result["reward"];
            for(int i = 0; i < rewardJO.Count; ++i)
            {
                int id = 0;
                JObject rewardJObject = (JObject)rewardJO[i];
                string name = String(rewardJObject, "name");
                int count = Int(rewardJObject, "count");
                if (name.Equals("user:diamond"))
                {
                    id = 102;
                }
                else if (name.Equals("user:chip"))
                {
                    id = 101;
                }
                else if (name.Equals("user:medal") || name.Equals("user:coupon"))
                {
                    id = 103;
                }
                else if (name.StartsWith("item", System.StringComparison.Ordinal))
                {
                    id = int.Parse(name.Split(':')[1].Substring(1, 4));
                }
                MsgGiftItem item = new MsgGiftItem(id, count);
                reward.Add(item);
            }
        }
    }

    public class MsgArenaRewardList : MsgBase
    {
        public class Lst
        {
            public int rank;//赛季排名
            public int stime;
            public int etime;
            public string type;
            public int times;
            public string roomId;
            public string instId;
            /// <summary>
            /// Filled from the entry's rwx object. Each value is turned to text and parsed with
            /// int.Parse, so a non-integer value throws.
            /// </summary>
            public Dictionary<string, int> rwx = new Dictionary<string, int>();
        }

        public class GotoArena
        {
            public bool canEnter;
            public string type;
            public int score;
            public int rank;
            public int state;
            public int stime;
            public int etime;
            public int fee;
        }
        public int gameId;
        public int userId;
        public List<Lst> lst = new List<Lst>();
        public List<GotoArena> gotoArena = new List<GotoArena>();
        public MsgArenaRewardList(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            gameId = Int(result, "gameId");
            userId = Int(result, "userId");
            // goto and lst are both required arrays and are parsed independently: goto elements go
            // to gotoArena and lst elements go to lst.
            JArray gotoArenaLst = (JArray)result["goto"];
            for (int i = 0; i < gotoArenaLst.Count; ++i)
            {
                GotoArena arena = new GotoArena();
                JObject arenaJson = (JObject)gotoArenaLst[i];
                arena.canEnter = Bool(arenaJson, "canEnter");
                arena.type = String(arenaJson, "type");
                arena.score = Int(arenaJson, "score");
                arena.rank = Int(arenaJson, "rank");
                arena.state = Int(arenaJson, "state");
                arena.stime = Int(arenaJson, "stime");
                arena.etime = Int(arenaJson, "etime");
                arena.fee = Int(arenaJson, "fee");
                gotoArena.Add(arena);
            }


            JArray lstJarr = (JArray)result["lst"];
            for (int i = 0; i < lstJarr.Count; ++i)
            {
                Lst arena = new Lst();
                JObject lstJo = (JObject)lstJarr[i];

                arena.rank = Int(lstJo, "rank");
                arena.stime = Int(lstJo, "stime");
                arena.etime = Int(lstJo, "etime");
                arena.type = String(lstJo, "type");
                arena.times = Int(lstJo, "times");
                arena.roomId = String(lstJo, "roomId");
                arena.instId = String(lstJo, "instId");

                // Every lst element needs an rwx object. A missing one gives null, and
                // GetEnumerator then throws.
                JObject rwxJO = (JObject)lstJo["rwx"];
                var enumerator = rwxJO.GetEnumerator();
                while(enumerator.MoveNext())
                {
                    var entry = enumerator.Current;
                    arena.rwx.Add(entry.Key, int.Parse(entry.Value.ToString()));
                }

                lst.Add(arena);
            }
        }
    }

    public class MsgArenaTlmtTask : MsgBase
    {
        public int gameId;
        public string action;
        public int taskId;
        public int score;
        public int timeLong;
        /// <summary>
        /// Copies five flat fields from result; nothing nested is read.
        /// </summary>
        public MsgArenaTlmtTask(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            gameId = Int(result, "gameId");
            action = String(result, "action");
            taskId = Int(result, "taskId");
            score = Int(result, "score");
            timeLong = Int(result, "timeLong");
        }
    }

    public class MsgArenaYstd : MsgBase
    {
        public class RkLst
        {
            public int rk;
            public int s;
            public string nm;
        }

        public int gameId;
        public int roomId;
        public int score;
        public int rank;
        public Dictionary<string, JToken> weekCp = new Dictionary<string, JToken>();
        public List<RkLst> rkLst = new List<RkLst>();
        public MsgArenaYstd(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            gameId = Int(result, "gameId");
            roomId = Int(result, "roomId");
            score = Int(result, "score");
            rank = Int(result, "rank");
            // Unlike MsgArenaInfo, nm and s are read from result itself rather than from a nested
            // weekCp object, and both keys are always added.
            weekCp.Add("nm", String(result, "nm"));
            weekCp.Add("s", Int(result, "s"));

            // rkLst must be present here, whereas MsgArenaInfo treats it as optional.
            JArray rkLstJarr = (JArray)result["rkLst"];
            for (int i = 0; i < rkLstJarr.Count; ++i)
            {
                JObject rkLstJo = (JObject)rkLstJarr[i];
                RkLst rkLstData = new RkLst();
                rkLstData.rk = Int(rkLstJo, "rk");
                rkLstData.s = Int(rkLstJo, "s");
                rkLstData.nm = String(rkLstJo, "nm");
                rkLst.Add(rkLstData);
            }
        }
    }
}
