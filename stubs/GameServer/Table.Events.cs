// Part of the game server stand-in (not the real server): a table's room events (the golden pig,
// the gods of wealth and the bull, the Nian monster).
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class Table
    {
        /// <summary>The table time up to which the room events have run while players sat there
        /// (-1: not yet; the first tick with a player only notes the time, so a table that began
        /// earlier does not catch up).</summary>
        public double EventsAt = -1;

        /// <summary>The golden pig out (its fish id, 0: none) and the shared pool its hits fill.</summary>
        public int PigFish;
        public long PigPool;

        /// <summary>The value of each god of wealth or bull out, by fish id.</summary>
        public readonly Dictionary<int, int> Values = new Dictionary<int, int>();

        /// <summary>The Nian monster: coming (ready) or out (its fish id), its hit points left, the
        /// damage each player did (by user id).</summary>
        public bool NianReady;
        public int NianFish;
        public long NianHp;
        public readonly Dictionary<int, long> NianDamage = new Dictionary<int, long>();
    }
}
