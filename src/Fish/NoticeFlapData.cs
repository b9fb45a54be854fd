namespace Fish
{
    /// <summary>
    /// The "flap your face" notices: whether there are any to show, and for which user they were
    /// already shown this session. isInitFlap is set when the lobby opens, and the first notice
    /// reply after that starts the lobby popup queue.
    /// </summary>
    public class NoticeFlapData
    {
        public static NoticeFlapData inst = new NoticeFlapData();

        public bool isInitFlap;
        public bool needFlapFace;
        public int noticeCount;
        public int FlapUserId;
    }
}
