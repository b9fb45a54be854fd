/*
 * Reads the board from the message's "result" object only when code is 0. It fills the scalars
 * directly, pointers and transfers through MsgJson.Get, and the reward fields through RewardLists
 * and Rewards. Rewards converts each MsgCommonItem from MsgJson.Items into a MonoPolyRewardItem,
 * and RewardLists applies Rewards to each inner array, so rewards and missionRewards hold one list
 * per entry.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The monopoly board: the chess position, the current mission, the rewards of each cell and
    /// mission, the final cell and its rewards, arrows (pointers) and jumps (transfers, "from": to).
    /// Rewards are [{"name","count"}] lists. A non-zero code leaves everything else empty.
    /// </summary>
    public class MsgMonopolyMap : MsgBase
    {
        public int code;
        public int pos;
        public int mission_id;
        public int fianlIndex;
        public float addition;
        public int activityLeftSeconds;
        public List<int> pointers = new List<int>();
        public Dictionary<int, int> transfers = new Dictionary<int, int>();
        public List<List<MonoPolyRewardItem>> rewards = new List<List<MonoPolyRewardItem>>();
        public List<List<MonoPolyRewardItem>> missionRewards = new List<List<MonoPolyRewardItem>>();
        public List<MonoPolyRewardItem> finalRewards = new List<MonoPolyRewardItem>();

        public MsgMonopolyMap(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            code = Int(result, "code");
            // The early return leaves every other field at its initializer: zeros and empty
            // collections.
            if (code != 0)
                return;
            pos = Int(result, "pos");
            mission_id = Int(result, "mission_id");
            fianlIndex = Int(result, "fianlIndex");
            addition = Float(result, "addition");
            activityLeftSeconds = Int(result, "activityLeftSeconds");
            // These replace the empty initial collections with whatever MsgJson.Get returns.
            pointers = MsgJson.Get<List<int>>(result, "pointers");
            transfers = MsgJson.Get<Dictionary<int, int>>(result, "transfers");
            rewards = RewardLists(result.GetValue("rewards"));
            missionRewards = RewardLists(result.GetValue("missionRewards"));
            finalRewards = Rewards(result.GetValue("finalRewards"));
        }

        static List<List<MonoPolyRewardItem>> RewardLists(JToken token)
        {
            var lists = new List<List<MonoPolyRewardItem>>();
            // A missing or non-array token gives an empty outer list. An outer array
            // [[a,b],[],[c]] gives three inner lists of 2, 0 and 1 rewards.
            if (token is JArray arr)
            {
                foreach (JToken list in arr)
                    lists.Add(Rewards(list));
            }
            return lists;
        }

        static List<MonoPolyRewardItem> Rewards(JToken token)
        {
            var rewards = new List<MonoPolyRewardItem>();
            foreach (MsgCommonItem item in MsgJson.Items(token))
            {
                MonoPolyRewardItem reward = new MonoPolyRewardItem();
                reward.itemId = item.itemId;
                // The explicit cast narrows itemCount to int.
                reward.itemCount = (int)item.itemCount;
                rewards.Add(reward);
            }
            return rewards;
        }
    }
}
