/*
 * Holds the pearl task state from a server reply: the task with its progress and reward items, the
 * countdown, and which fish dropped how many pearls. The JSON constructor reads all four from the
 * "result" object, while the other builds the message from a task already in hand.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The pearl task: pearls collected against pearls required and its reward items. fish_id 0
    /// is a task update; otherwise fish fish_id dropped drop_num pearls.
    /// </summary>
    public class MsgPearlGiftTaskInfo : MsgBase
    {
        public class Item
        {
            public string name;
            public int count;
        }

        public class TaskInfo
        {
            public int task_id;
            public float current_peal_count;
            public int require_peal_count;
            /// <summary>
            /// Starts empty, so a new TaskInfo has a list rather than null.
            /// </summary>
            public List<Item> items = new List<Item>();
        }

        public TaskInfo taskInfo;
        public int countdown_sec;
        public int fish_id;
        public float drop_num;

        /// <summary>
        /// Sets no drop_num, so it stays 0 here.
        /// </summary>
        public MsgPearlGiftTaskInfo(TaskInfo taskInfo, int countdown_sec, int fish_id)
        {
            this.taskInfo = taskInfo;
            this.countdown_sec = countdown_sec;
            this.fish_id = fish_id;
        }

        public MsgPearlGiftTaskInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            taskInfo = MsgJson.Find<TaskInfo>(result, "task_info");
            countdown_sec = Int(result, "countdown_sec");
            fish_id = Int(result, "fish_id");
            drop_num = Float(result, "drop_num");
        }
    }
}
