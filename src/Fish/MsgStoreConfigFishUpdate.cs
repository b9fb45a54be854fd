using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The product list changed; only its arrival matters.
    /// </summary>
    public class MsgStoreConfigFishUpdate : MsgBase
    {
        public MsgStoreConfigFishUpdate(JObject obj)
        {
        }
    }
}
