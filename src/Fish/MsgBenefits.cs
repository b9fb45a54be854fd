/*
 * Parses benefit replies, with each constructor copying a few integer fields from the reply's
 * result object. MsgBenefitsUseUp ignores its payload, and the others read flat keys with no
 * nested objects or arrays.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public class MsgBenefitsUseUp: MsgBase
    {
        /// <summary>
        /// obj is never read, so an instance carries no parsed fields.
        /// </summary>
        public MsgBenefitsUseUp(JObject obj)
        {
            
        }
    }

    public class MsgBenefitsGet: MsgBase
    {
        public int reason;
        public int userId;
        public int chip;
        public MsgBenefitsGet(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            reason = Int(result, "reason");
            userId = Int(result, "userId");
            chip = Int(result, "chip");
        }
    }

    public class MsgBenefitsLeftTime : MsgBase
    {
        public int left;
        public MsgBenefitsLeftTime(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            left = Int(result, "left");
        }
    }

    public class MsgBenefitsYesterday : MsgBase
    {
        public int userId;
        public int chip;
        public MsgBenefitsYesterday(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            userId = Int(result, "userId");
            chip = Int(result, "chip");
        }
    }

    public class MsgBenefitsCountDown : MsgBase
    {
        public int cdLeftTime;
        public int gainChips;
        public int leftTimes;
        public int userId;
        public MsgBenefitsCountDown(JObject obj)
        {
            JObject result = (JObject)obj["result"];
            // The server keys senconds and sendChips are read into cdLeftTime and gainChips, so
            // these field names differ from the keys they come from.
            cdLeftTime = Int(result, "senconds");
            gainChips = Int(result, "sendChips");
            leftTimes = Int(result, "leftTimes");
            userId = Int(result, "userId");
        }
    }
}
