using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The logged-in user's account data ("udata"), sent after login and on each "udata" change.
    /// </summary>
    public class MsgUserInfo : MsgBase
    {
        /// <summary>
        /// Profile and wallet (chip, diamond, conch = vouchers); super_vip stays -1 when not sent.
        /// </summary>
        public class UData
        {
            public string name;
            public string purl;
            public int sex;
            public long chip;
            public long diamond;
            public int conch;
            public int charm;
            public int exp;
            public int level;
            public int vipLevel;
            public int vipExp;
            public int vipExpNext;
            public int super_vip = -1;
        }

        public int userId;
        public UData udata;

        public MsgUserInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            userId = Int(result, "userId");
            udata = MsgJson.Get<UData>(result, "udata");
        }
    }
}
