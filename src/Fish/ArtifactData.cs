using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The artifacts as the server last sent them: the upgrade config and texts, the player's
    /// artifacts, and the bonuses of the two in effect (3555 on rewards, 3556 on purchases).
    /// </summary>
    public static class ArtifactData
    {
        public static JObject config;
        public static JObject desc;
        public static List<MsgGetArtifactInfo.Item> items;
        public static int reward_addition;
        public static int buy_addition;
    }
}
