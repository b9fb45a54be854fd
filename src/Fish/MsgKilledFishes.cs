using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// Fish the server removed (a big fish's celebration clears them).
    /// </summary>
    public class MsgKilledFishes : MsgBase
    {
        public List<int> fishes;

        public MsgKilledFishes(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            fishes = MsgJson.Get<List<int>>(result, "fishes");
        }
    }
}
