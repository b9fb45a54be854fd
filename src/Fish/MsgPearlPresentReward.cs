/*
 * Reads success, the reward list and the countdown from the message's "result" object, reusing the
 * Item and TaskInfo types of MsgPearlGiftTaskInfo. rewards comes from MsgJson.Get on "rewards",
 * while task_info comes from MsgJson.Find on "task_info".
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// A finished pearl task: its rewards and the next task.
    /// </summary>
    public class MsgPearlPresentReward : MsgBase
    {
        public bool success;
        public List<MsgPearlGiftTaskInfo.Item> rewards;
        public MsgPearlGiftTaskInfo.TaskInfo task_info;
        public int countdown_sec;

        public MsgPearlPresentReward(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            success = Bool(result, "success");
            rewards = MsgJson.Get<List<MsgPearlGiftTaskInfo.Item>>(result, "rewards");
            task_info = MsgJson.Find<MsgPearlGiftTaskInfo.TaskInfo>(result, "task_info");
            countdown_sec = Int(result, "countdown_sec");
        }
    }
}
