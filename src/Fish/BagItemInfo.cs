using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// One stack in the bag. id is the server's item id (the item id plus 10000, as requests
    /// send it); itemId is the id the config tables use.
    /// </summary>
    public class BagItemInfo
    {
        public int id;
        public int itemId;
        public int count;
        /// <summary>Unix time the stack expires at; 0 when it does not expire.</summary>
        public int expires;
        /// <summary>Text shown instead of the item's description; "" when none.</summary>
        public string special = "";
        /// <summary>What the bag window offers for the item ("buy", "sell", "egg"...).</summary>
        public List<string> actions = new List<string>();
        /// <summary>The item's icon name in the config (the last digit of an egg's is its star).</summary>
        public string icon = "";
    }
}
