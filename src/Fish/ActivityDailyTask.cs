using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Daily quests: the task list, the activity value, the state of the five activity boxes
    /// (0 not reached, 1 claimable, 2 claimed) and the gifts of the last claim.
    /// </summary>
    public class ActivityDailyTask
    {
        public class Item
        {
            public int id;
            public string icon;
            public string task;
            public int currVal;
            public int goalVal;
            public int reward;
            public bool finish;
        }

        public static ActivityDailyTask inst = new ActivityDailyTask();

        public int activeValue;
        public List<Item> items = new List<Item>();
        public int[] rewardStatue = new int[5];
        public List<MsgGiftItem> gifts = new List<MsgGiftItem>();
    }
}
