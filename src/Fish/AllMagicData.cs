namespace Fish
{
    /// <summary>
    /// The magic-box replies: the box info, the reward list and the last slot result. Created by
    /// the first info reply.
    /// </summary>
    public class AllMagicData
    {
        public static AllMagicData inst;

        public MsgMagicBoxInfo msgMagicBoxInfo;
        public MsgMagicRewardList msgMagicRewardList;
        public MsgMagicSlotResult msgMagicSlotResult;
    }
}
