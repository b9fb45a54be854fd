/*
 * Defines the magic box reward records and fills a list of them from the result.res array. Each
 * element becomes one rewardItem, in order, holding its position, its unlock day and a
 * magicRewardItem with a name and a count. MsgMagicSlotResult reuses magicRewardItem.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;

    public class rewardItem
    {
        public int pos;
        public int unlockday;
        public magicRewardItem reward;
    }

    public class magicRewardItem
    {
        public int count;
        public string name;
    }

    public class MsgMagicRewardList : MsgBase
    {
        public List<rewardItem> rewardArr;

        public MsgMagicRewardList(JObject obj) : base(obj)
        {
            this.rewardArr = new List<rewardItem>();
            // Here 'res' must be an array. MsgMagicBoxInfo and MsgMagicSlotResult read 'res' as an
            // object.
            JArray array = (JArray) ((JObject) obj.GetValue("result")).GetValue("res");
            for (int i = 0; i < array.Count; i++)
            {
                JObject jobj1 = (JObject) array[i];
                rewardItem item = new rewardItem();
                item.pos = base.Int(jobj1, "pos", 0);
                item.unlockday = base.Int(jobj1, "unlockday", 0);
                JObject jobj2 = (JObject) jobj1.GetValue("reward");
                item.reward = new magicRewardItem();
                item.reward.count = base.Int(jobj2, "count", 0);
                item.reward.name = base.String(jobj2, "name", "");
                this.rewardArr.Add(item);
            }
        }
    }
}
