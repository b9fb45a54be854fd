using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The growth gift packages and whether the whole gift is finished.
    /// </summary>
    public class MsgGrowthGiftInfo : MsgBase
    {
        /// <summary>
        /// One package; nothing in the client reads its content yet.
        /// </summary>
        public class Package
        {
        }

        public bool finished;
        public List<Package> packages;

        public MsgGrowthGiftInfo(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            finished = Bool(result, "finished");
            packages = MsgJson.Get<List<Package>>(result, "packages");
        }
    }
}
