/*
 * Reads the two times as doubles and builds one Group per entry of the "groups" array, each Group
 * with its own "died" list of ints. Missing or non-array "groups" or "died" values leave the
 * matching lists empty rather than null.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The table's fish groups resent to correct drift: server time and freeze start in seconds,
    /// and each group's track, first fish id, enter time and dead fish ids.
    /// </summary>
    public class MsgFishSync : MsgBase
    {
        public class Group
        {
            public string grpId;
            public int fishesStartId;
            /// <summary>
            /// enT is read as a double, so fractional values survive.
            /// </summary>
            public double enT;
            public List<int> died = new List<int>();
        }

        public double nowServerTime;
        public double frozenTime;
        public List<Group> groups = new List<Group>();

        public MsgFishSync(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            nowServerTime = Double(result, "nowServerTime", 0);
            frozenTime = Double(result, "frozenTime", 0);
            JArray arr = result["groups"] as JArray;
            if (arr != null)
            {
                for (int i = 0; i < arr.Count; i++)
                {
                    // The cast requires each group entry to be a JSON object. Any other token
                    // throws, and NetCenter.Build drops the whole message.
                    JObject groupObj = (JObject)arr[i];
                    Group group = new Group();
                    group.grpId = String(groupObj, "grpId");
                    group.fishesStartId = Int(groupObj, "fishesStartId");
                    group.enT = Double(groupObj, "enT", 0);
                    JArray died = groupObj["died"] as JArray;
                    if (died != null)
                    {
                        for (int j = 0; j < died.Count; j++)
                        {
                            // A died entry that can't convert to int throws in the same way.
                            group.died.Add((int)died[j]);
                        }
                    }
                    groups.Add(group);
                }
            }
        }
    }
}
