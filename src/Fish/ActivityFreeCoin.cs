using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Free coins: the counters of the info reply and the parts of the last claim (gain without
    /// the artifact part, VIP bonus, artifact bonus), which SetReward shows.
    /// </summary>
    public class ActivityFreeCoin
    {
        public static ActivityFreeCoin inst = new ActivityFreeCoin();

        public int coinSeconds;
        public int rouletteCounter;
        public int diceCounter;
        public long coinGain;

        public int type;
        public long gain;
        public long baseChip;
        public float factor;
        public int vipLevel;
        public long vipReward;
        public long artifactChip;
        public MsgArtifactAddition msgArtifactAddition;

        /// <summary>
        /// Shows the claim: the gold with its artifact part, then the VIP bonus as its own line.
        /// </summary>
        public void SetReward()
        {
            var items = new List<MsgGiftItem>();
            items.Add(new MsgGiftItem(101, gain + artifactChip));
            if (vipReward > 0)
                items.Add(new MsgGiftItem(101, vipReward));
            GameReward.Inst.ShowReward(items, msgArtifactAddition);
        }
    }
}
