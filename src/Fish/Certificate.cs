namespace Fish
{
    /// <summary>
    /// Real-name and anti-addiction state of the player. The SDK's identity checks (at login and
    /// again in game) set whether the player is verified, the play time left and the login limit
    /// code (30003 not verified, 30004/30005 play limit reached); the hall's game data carries the
    /// switches of the limit tips. Windows read the countdowns back as they tick.
    /// </summary>
    public class Certificate
    {
        public static Certificate inst = new Certificate();

        /// <summary>Seconds of play left for an unverified (or under-age) player.</summary>
        public static long leftTime;
        /// <summary>Seconds left to bind a phone after verifying.</summary>
        public static long bindNumberleftTime;

        // Whether each limit tip can be closed, and the new certification flow; from the hall data.
        public static bool login_auth_tip;
        public static bool recharge_auth_tip;
        public static bool game_adult;
        public static bool new_certification;

        public bool isCertification;
        public bool isBindPhone;
        public bool isShowLobbyFirst;
        public int loginLimitCode;

        /// <summary>
        /// Reads the hall data (game id 9999). The server can confirm a verification the SDK
        /// reported, but it never takes one back.
        /// </summary>
        public void SetGameData(MsgGameData msg)
        {
            if (msg.gameId != 9999)
                return;
            MsgGameData.GData g = msg.gdata;
            login_auth_tip = g.login_auth_tip != 0;
            recharge_auth_tip = g.recharge_auth_tip != 0;
            game_adult = g.game_adult != 0;
            new_certification = g.new_certification != 0;
            if (g.certificationStatus)
                isCertification = true;
        }

        /// <summary>The SDK's check at login; the lobby's popup queue acts on the limit code.</summary>
        public void SetLoginCertificationData(long remainingTime, int verified, int limitCode)
        {
            Apply(remainingTime, verified, limitCode);
        }

        /// <summary>
        /// The SDK's check while playing: an unverified player whose time is used up must verify
        /// now, so the certification window is opened.
        /// </summary>
        public void SetCertificationData(long remainingTime, int verified, int limitCode)
        {
            Apply(remainingTime, verified, limitCode);
            if (!isCertification && limitCode == 30003)
                EventCenter.Trigger("certification_open", 0);
        }

        void Apply(long remainingTime, int verified, int limitCode)
        {
            isCertification = verified == 1;
            leftTime = remainingTime;
            loginLimitCode = limitCode;
        }
    }
}
