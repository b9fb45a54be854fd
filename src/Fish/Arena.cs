using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Arena (match) data from the "match_*" replies, and whether the current table is a match.
    /// </summary>
    public class Arena
    {
        public static Arena inst = new Arena();

        /// <summary>Set by SceneGame: rooms 28010 and up are arena matches.</summary>
        public static bool inArena = false;

        public List<MsgArenaList.Rooms> matchList = new List<MsgArenaList.Rooms>();
        public MsgArenaInfo arenaInfo;
        public MsgArenaRewardList matchRewardInfo;
    }
}
