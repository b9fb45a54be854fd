namespace Fish
{
    /// <summary>
    /// A wing the player holds: until when it lasts (Unix seconds, 0 for ever) and the
    /// state the server keeps for it.
    /// </summary>
    public class WingInfo
    {
        public int wingId;
        public long expire;
        public int state;
    }
}
