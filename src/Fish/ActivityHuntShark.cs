using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Hunt-the-shark (CNY) activity: the defend screen state, the hero ranking and the damage
    /// rankings of today and yesterday.
    /// </summary>
    public class ActivityHuntShark
    {
        /// <summary>One row of a damage ranking.</summary>
        public class HurtItem
        {
            public int rank;
            public string itemIcon;
            public int itemCount;
            public string userName;
            public long score;
        }

        /// <summary>The torpedo (big firecracker) item.</summary>
        const int TorpedoItemId = 3122;

        public static ActivityHuntShark inst = new ActivityHuntShark();

        public int can_get_bfirecracker;
        public bool isReceived;
        public int torpedo;
        public int currHp;
        public int fullHp;
        public Dictionary<string, int> vipPrivilege = new Dictionary<string, int>();
        public Dictionary<string, int> fishDrop = new Dictionary<string, int>();

        public int myRank;
        public long myScore;
        public List<MsgSeckillingRank.RankDataClass> heros = new List<MsgSeckillingRank.RankDataClass>();
        public List<MsgSeckillingRank.RankRewardClass> heroItems = new List<MsgSeckillingRank.RankRewardClass>();

        public int month;
        public int day;
        public long maxHurt;
        public int rank;
        public List<HurtItem> hurtItems = new List<HurtItem>();
        public List<HurtItem> yesterday = new List<HurtItem>();

        /// <summary>The server day of the damage ranking, e.g. "2月5日".</summary>
        public string date
        {
            get { return month + "月" + day + "日"; }
        }

        /// <summary>
        /// Keeps the torpedo count in step with the player's items and refreshes the defend screen.
        /// </summary>
        public void ChangeData(MsgChg msg)
        {
            int count;
            if (msg.itm != null && msg.itm.TryGetValue(TorpedoItemId, out count))
            {
                torpedo = count;
                EventCenter.Trigger("update_new_year_data");
            }
        }
    }
}
