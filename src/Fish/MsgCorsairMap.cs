/*
 * Reads the map state from the message's "result" object field by field, turns the "nodes" and
 * "levelGains" arrays into lists, and builds MsgCommonItem values from "pirateItems". The fight
 * fields are read in the same pass whatever isPirate holds, so a reader should check isPirate
 * before relying on them.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The pirate map: level, mission, the node of each map cell, the player's position, score
    /// and gains, and, when a pirate is on the map (isPirate), the state of the pirate fight.
    /// </summary>
    public class MsgCorsairMap : MsgBase
    {
        public int level;
        public int mission;
        public int pos;
        public int score;
        public List<int> nodes = new List<int>();
        public long totalGain;
        public List<long> levelGains = new List<long>();
        public int leftSeconds;
        public bool isPirate;
        public bool isOver;
        public long totalBlood;
        public long hurt;
        public long startTs;
        public int huntingLeftSeconds;
        public int hitTimes;
        public int type;
        public int round;
        public List<MsgCommonItem> pirateItems = new List<MsgCommonItem>();

        public MsgCorsairMap(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            level = Int(result, "level");
            mission = Int(result, "mission");
            pos = Int(result, "pos");
            score = Int(result, "score");
            // as JArray yields null for a missing key or a non-array value, which leaves nodes
            // empty. Each entry is cast to int, and an entry that can't convert throws;
            // NetCenter.Build then logs the error and drops the whole message.
            JArray nodeArr = result["nodes"] as JArray;
            if (nodeArr != null)
            {
                for (int i = 0; i < nodeArr.Count; i++)
                {
                    nodes.Add((int)nodeArr[i]);
                }
            }
            totalGain = Long(result, "totalGain");
            // Same pattern as nodes, but with long casts, so gains beyond the int range are kept
            // whole.
            JArray gainArr = result["levelGains"] as JArray;
            if (gainArr != null)
            {
                for (int i = 0; i < gainArr.Count; i++)
                {
                    levelGains.Add((long)gainArr[i]);
                }
            }
            leftSeconds = Int(result, "leftSeconds");
            isPirate = Bool(result, "isPirate");
            isOver = Bool(result, "isOver");
            totalBlood = Long(result, "totalBlood");
            hurt = Long(result, "hurt");
            startTs = Long(result, "startTs");
            huntingLeftSeconds = Int(result, "huntingLeftSeconds");
            hitTimes = Int(result, "hitTimes");
            type = Int(result, "type");
            round = Int(result, "round");
            // [{"itemId":101,"itemCount":5000}, ...]
            pirateItems = CommonItems(result, "pirateItems") ?? pirateItems;
        }
    }
}
