using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The table joined: room, table and own seat, the server clock (seconds), the fish groups on
    /// their way, the seated players and the local player's lottery progress (bonus fish and
    /// points pool; -1 when not sent). Game.Init builds the play state from it.
    /// </summary>
    public class MsgTableInfo : MsgBase
    {
        public class Group
        {
            public string grpId;
            public int fishesStartId;
            public double enT;
            public List<int> died = new List<int>();
        }

        /// <summary>
        /// A seated player; leftBullet and score stay -1 when not sent.
        /// </summary>
        public class Player
        {
            /// <summary>
            /// The player's wing details; nothing in the client reads them yet.
            /// </summary>
            public class WingInfo
            {
            }

            public long uid;
            public int sid;
            public string nm;
            public string purl;
            public int sex;
            public int uLv;
            public int vipLv;
            public int charm;
            public long chip;
            public long dmd;
            public int gLv;
            public int gLvNow;
            public int crgId;
            public int crgLevel;
            public int leftBullet = -1;
            public int score = -1;
            public List<int> dailyTask = new List<int>();
            public int dressWing;
            public WingInfo wingInfo;
            public Dictionary<string, int> rareGunDict = new Dictionary<string, int>();
        }

        public int roomId;
        public long tableId;
        public int seatId;
        public int minGunLevel;
        public bool isNewbiePlayer;
        public int fireCount;
        public double nowServerTime;
        public double tStartTime;
        public double frozenTime;
        public int lotteryFishNum;
        public long lotteryPool;
        public List<Group> groups;
        public List<Player> players;

        public MsgTableInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            roomId = Int(result, "roomId");
            tableId = Long(result, "tableId");
            seatId = Int(result, "seatId");
            minGunLevel = Int(result, "minGunLevel");
            isNewbiePlayer = Bool(result, "isNewbiePlayer");
            fireCount = Int(result, "fireCount");
            nowServerTime = Double(result, "nowServerTime", 0);
            tStartTime = Double(result, "tStartTime", 0);
            frozenTime = Double(result, "frozenTime", 0);
            lotteryFishNum = Int(result, "lotteryFishNum", -1);
            lotteryPool = Long(result, "lotteryPool", -1);
            groups = MsgJson.Get<List<Group>>(result, "groups");
            players = MsgJson.Get<List<Player>>(result, "players");
        }
    }
}
