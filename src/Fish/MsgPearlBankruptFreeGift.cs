using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The free bankrupt gift was granted; only its arrival matters.
    /// </summary>
    public class MsgPearlBankruptFreeGift : MsgBase
    {
        public MsgPearlBankruptFreeGift(JObject obj)
        {
        }
    }
}
