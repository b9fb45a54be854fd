using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Pinball (ballinko): the normal board and the pro board, each with its balls, chips and
    /// bucket pools, the start and end bucket of the last ball, and for the pro board the three
    /// special balls A, B and C with their hits and rewards.
    /// </summary>
    public class Ballinko
    {
        public enum BallinkoType
        {
            Normal,
            Pro,
        }

        public static Ballinko inst = new Ballinko();

        public BallinkoType ballinkoType;
        public bool isSocketReconnect;

        public int gameType;
        public int ballNum;
        public long chipNum;
        public List<long> buckets = new List<long>();
        public int beginBucket;
        public int endBucket;

        public int gameTypePro;
        public int ballNumPro;
        public long chipNumPro;
        public List<long> bucketsPro = new List<long>();
        public int beginBucketPro;
        public int endBucketPro;
        public long rewardChipPro;
        public int proPrice;
        public string proProductId;
        public int remain_buy_count;

        public int ballAHit;
        public int ballAMaxHit;
        public int ballBHit;
        public int ballBMaxHit;
        public int ballCHit;
        public int ballCMaxHit;
        public List<MsgCommonItem> rewardA;
        public List<MsgCommonItem> rewardB;
        public List<MsgCommonItem> rewardC;

        public bool isRewardA;
        public bool isRewardB;
        public List<MsgCommonItem> itemListA;
        public List<MsgCommonItem> itemListB;
        public List<int> ballCPath = new List<int>();
        public long ballCReward;
        public int ballCStart;
        public int ballCEnd;
    }
}
