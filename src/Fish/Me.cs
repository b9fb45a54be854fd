/*
 * Keeps the signed-in player's state in static fields that message handlers fill and screens read.
 * SetUserInfo takes the account, level, VIP values, gold and diamonds. SetGameData takes the
 * weapon, timers and month-card state, but only for this game's id. ChangeData applies partial
 * updates to gold, diamonds and conch, then has HandlerPlayerProperty resync. ForceLogout closes
 * the socket and puts every field back to its starting value.
 */
namespace Fish
{
    /// <summary>
    /// The signed-in player: the account (user info), the fish game data and the gold and
    /// diamonds the server last sent. HandlerPlayerProperty holds the values the screens show.
    /// </summary>
    public static class Me
    {
        public static int userId;
        public static string name;
        public static string headUrl;
        public static int sex;
        public static int level;
        public static int exp;
        public static int vipLevel;
        public static int vipExp;
        public static int vipExpNext;
        /// <summary>-1 while the server has not said.</summary>
        public static int super_vip = -1;
        public static long mobile;
        public static string createTime;
        public static int weaponId;
        public static bool showChat;
        public static int authenAge;
        public static int authenLimit;
        public static long auto_fire_end_ts;
        public static long investNewUserEndTS;
        public static bool laserSaleStatus;
        public static int monthMemRemainDays;
        public static bool monthMemCanCheckin;

        /// <summary>
        /// Private, so they are written only by SetUserInfo, ChangeData, SetGold and ForceLogout,
        /// and read through HandlerGetGold and HandlerGetDiamond.
        /// </summary>
        static long gold;
        static long diamond;

        public static void SetUserInfo(MsgUserInfo msg)
        {
            // Set before the null check, so a reply without udata still changes the id while every
            // other field keeps its earlier value.
            userId = msg.userId;
            MsgUserInfo.UData data = msg.udata;
            if (data == null)
                return;
            name = data.name;
            headUrl = data.purl;
            sex = data.sex;
            level = data.level;
            exp = data.exp;
            vipLevel = data.vipLevel;
            vipExp = data.vipExp;
            vipExpNext = data.vipExpNext;
            super_vip = data.super_vip;
            gold = data.chip;
            diamond = data.diamond;
        }

        /// <summary>Takes the fish game's data (other games' data is not the player's here).</summary>
        public static void SetGameData(MsgGameData msg)
        {
            // A reply for another game id, or one without gdata, leaves all game fields as they
            // were.
            if (msg.gameId != Global.gameId || msg.gdata == null)
                return;
            MsgGameData.GData gdata = msg.gdata;
            weaponId = gdata.gunLevel;
            auto_fire_end_ts = gdata.auto_fire_end_ts;
            investNewUserEndTS = gdata.investNewUserEndTS;
            showChat = gdata.canChatWithFriends;
            monthMemRemainDays = gdata.memCard;
            // A check-in is offered only while the card has days left and today's check-in is not
            // done: memCard 5 with checkIn 0 gives true, memCard 0 gives false whatever checkIn
            // is.
            monthMemCanCheckin = gdata.memCard > 0 && gdata.checkIn == 0;
        }

        /// <summary>A change of the player's gold, diamonds or vouchers (-1: unchanged); the screens follow.</summary>
        public static void ChangeData(MsgChg msg)
        {
            if (msg.ud == null)
                return;
            // Only -1 is skipped, so a real 0 is taken and empties the balance.
            if (msg.ud.chip != -1)
                gold = msg.ud.chip;
            if (msg.ud.diamond != -1)
                diamond = msg.ud.diamond;
            if (msg.ud.conch != -1)
            {
                HandlerPlayerProperty.inst.conch = msg.ud.conch;
                EventCenter.Trigger("conch_info_chg", msg.ud.conch);
            }
            // Runs whenever ud is present, even when all three values were -1 and nothing changed.
            HandlerPlayerProperty.inst.SyncUserData();
        }

        public static void SetGold(long value)
        {
            gold = value;
        }

        public static long HandlerGetGold()
        {
            return gold;
        }

        public static long HandlerGetDiamond()
        {
            return diamond;
        }

        /// <summary>Forgets the signed-in player and closes the game socket of the session.</summary>
        public static void ForceLogout()
        {
            // The socket is closed first, so no later message can refill the fields being cleared.
            NetMonitor.Inst.Close();
            userId = 0;
            name = null;
            headUrl = null;
            sex = 0;
            level = 0;
            exp = 0;
            vipLevel = 0;
            vipExp = 0;
            vipExpNext = 0;
            // Goes back to -1, as in its initializer, rather than 0.
            super_vip = -1;
            mobile = 0;
            createTime = null;
            weaponId = 0;
            showChat = false;
            authenAge = 0;
            authenLimit = 0;
            auto_fire_end_ts = 0;
            investNewUserEndTS = 0;
            laserSaleStatus = false;
            monthMemRemainDays = 0;
            monthMemCanCheckin = false;
            gold = 0;
            diamond = 0;
        }
    }
}
