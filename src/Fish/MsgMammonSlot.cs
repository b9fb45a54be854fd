/*
 * Holds three parsers for replies of the same outer shape. Each reads action, userId, gameId and
 * code from 'result', then reads 'res' in its own way. MsgMammonSlotOnce reads a reward id, a
 * state and a reward list. MsgMammonGetTotalInfo reads four ints from a 'res' object.
 * MsgMammonRecentSlotRecord reads 'res' as an array of records. The classes share no state and can
 * be built in any order.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;

    public class MsgMammonSlotOnce : MsgBase
    {
        public string action;
        public int code;
        public int gameId;
        public MsgMammonSlotOnce.ResClass res;
        public int userId;

        public MsgMammonSlotOnce(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            this.action = base.String(jobj, "action", "");
            this.userId = base.Int(jobj, "userId", 0);
            this.gameId = base.Int(jobj, "gameId", 0);
            this.code = base.Int(jobj, "code", 0);
            // res is created before the JSON is read, so it is never null after construction. Both
            // the 'res' object and its 'rewards' array must be present.
            this.res = new MsgMammonSlotOnce.ResClass();
            JObject jobj1 = (JObject) jobj.GetValue("res");
            this.res.rewardId = base.Int(jobj1, "rewardId", 0);
            this.res.state = base.Int(jobj1, "state", 0);
            JArray array = (JArray) jobj1.GetValue("rewards");
            // An empty 'rewards' array leaves rewards empty.
            if (array.Count > 0)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    MsgMammonSlotOnce.ResClass.RewardsClass reward = new MsgMammonSlotOnce.ResClass.RewardsClass();
                    JObject jobj2 = (JObject) array[i];
                    reward.name = base.String(jobj2, "name", "");
                    reward.count = base.Int(jobj2, "count", 0);
                    // Rewards keep the order of the JSON array.
                    this.res.rewards.Add(reward);
                }
            }
        }

        /// <summary>
        /// The rewards list is created with the object, so it is empty rather than null when a spin
        /// has no rewards.
        /// </summary>
        public class ResClass
        {
            public int rewardId;
            public int state;
            public List<MsgMammonSlotOnce.ResClass.RewardsClass> rewards = new List<MsgMammonSlotOnce.ResClass.RewardsClass>();

            public class RewardsClass
            {
                public int count;
                public string name;
            }
        }
    }

    public class MsgMammonGetTotalInfo : MsgBase
    {
        public string action;
        public int code;
        public int gameId;
        public MsgMammonGetTotalInfo.ResClass res;
        public int userId;

        public MsgMammonGetTotalInfo(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            this.action = base.String(jobj, "action", "");
            this.userId = base.Int(jobj, "userId", 0);
            this.gameId = base.Int(jobj, "gameId", 0);
            this.code = base.Int(jobj, "code", 0);
            // res is always created. All four of its fields come from the 'res' object, which must
            // be present.
            this.res = new MsgMammonGetTotalInfo.ResClass();
            JObject jobj1 = (JObject) jobj.GetValue("res");
            this.res.state = base.Int(jobj1, "state", 0);
            this.res.left_slot_count = base.Int(jobj1, "left_slot_count", 0);
            this.res.charged = base.Int(jobj1, "charged", 0);
            this.res.left_seconds = base.Int(jobj1, "left_seconds", 0);
        }

        public class ResClass
        {
            public int left_slot_count;
            public int state;
            public int charged;
            public int left_seconds;
        }
    }

    public class MsgMammonRecentSlotRecord : MsgBase
    {
        public string action;
        public int userId;
        public int gameId;
        public int code;
        public List<MsgMammonRecentSlotRecord.ResClass> res;

        public MsgMammonRecentSlotRecord(JObject obj) : base(obj)
        {
            JObject jobj = (JObject) obj.GetValue("result");
            this.action = base.String(jobj, "action", "");
            this.userId = base.Int(jobj, "userId", 0);
            this.gameId = base.Int(jobj, "gameId", 0);
            this.code = base.Int(jobj, "code", 0);
            // Here 'res' is an array, not an object as in the other two replies. The list is
            // created first, so it is empty rather than null when the array has no elements.
            this.res = new List<MsgMammonRecentSlotRecord.ResClass>();
            JArray array = (JArray) jobj.GetValue("res");
            // The JSON array must be present, because Count is read without a null check.
            if (array.Count > 0)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    MsgMammonRecentSlotRecord.ResClass item = new MsgMammonRecentSlotRecord.ResClass();
                    JObject jobj1 = (JObject) array[i];
                    item.name = base.String(jobj1, "name", "");
                    item.count = base.Int(jobj1, "count", 0);
                    item.seconds = base.Int(jobj1, "seconds", 0);
                    this.res.Add(item);
                }
            }
        }

        /// <summary>
        /// One entry of the recent list: a name, a count and seconds, in array order.
        /// </summary>
        public class ResClass
        {
            public string name;
            public int count;
            public int seconds;
        }
    }
}
