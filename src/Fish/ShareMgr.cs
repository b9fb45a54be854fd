namespace Fish
{
    /// <summary>
    /// WeChat sharing: the share point sent with each share (shareFrom: 0 activity, 1 level up,
    /// 2 big win), the boss and gold of the last big win, the multiples a big win needs to be
    /// offered for sharing, and the share info the server sent last.
    /// </summary>
    public class ShareMgr
    {
        public static ShareMgr inst { get; } = new ShareMgr();

        public readonly string[] shareFrom = { "hdfx", "sjfx", "djfx" };
        public int bossId;
        public long gainChip;
        public int miniBossMul;
        public int miniCaiShen;
        public MsgGetShareInfo shareInfo;

        public void OnMsgGetShareInfo(MsgGetShareInfo msg)
        {
            shareInfo = msg;
        }
    }
}
