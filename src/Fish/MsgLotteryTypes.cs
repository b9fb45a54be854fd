/*
 * Reads the lottery open type from 'result' and stores the value of the 'openType' key in
 * lotteryType.
 */
namespace Fish
{
    using Newtonsoft.Json.Linq;
    using System;

    public class MsgLotteryTypes : MsgBase
    {
        public string lotteryType;

        public MsgLotteryTypes(JObject jobj) : base(jobj)
        {
            JObject jobj1 = (JObject) jobj.GetValue("result");
            this.lotteryType = base.String(jobj1, "openType", "");
        }
    }
}
