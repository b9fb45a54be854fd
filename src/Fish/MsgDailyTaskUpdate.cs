/*
 * Fills totalValue, one Item per entry of the "list" array, and the claimed numbers of "gotReward"
 * from the message's "result" object. Either array may be absent or not an array, which leaves its
 * list empty rather than null.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Daily quests: the progress v of each quest Id, the activity value and the claimed box
    /// numbers.
    /// </summary>
    public class MsgDailyTaskUpdate : MsgBase
    {
        public class Item
        {
            public string Id;
            public int v;
        }

        public int totalValue;
        public List<Item> list = new List<Item>();
        public List<int> gotReward = new List<int>();

        public MsgDailyTaskUpdate(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            totalValue = Int(result, "totalValue");
            JArray arr = result["list"] as JArray;
            if (arr != null)
            {
                for (int i = 0; i < arr.Count; i++)
                {
                    // Each entry must be a JSON object. Any other token makes this cast throw
                    // InvalidCastException, which NetCenter.Build catches as a
                    // TargetInvocationException before it drops the message.
                    JObject quest = (JObject)arr[i];
                    Item item = new Item();
                    item.Id = String(quest, "Id");
                    item.v = Int(quest, "v");
                    list.Add(item);
                }
            }
            JArray got = result["gotReward"] as JArray;
            if (got != null)
            {
                for (int i = 0; i < got.Count; i++)
                {
                    // Each claimed entry is cast to int, and one that can't convert throws in the
                    // same way.
                    gotReward.Add((int)got[i]);
                }
            }
        }
    }
}
