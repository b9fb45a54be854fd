// Part of the game server stand-in (not the real server): one player's state.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// A player, keyed in <see cref="State.Users"/> by the sign-in token. Plain fields: request
    /// handlers read and change them (under State.SyncRoot) and build their replies from them.
    /// </summary>
    public sealed class User
    {
        public string Token;
        public int UserId;
        public string Name;
        public int Sex;
        public string Purl = "";

        public long Gold = 10000;
        public long Diamond = 20;
        /// <summary>Vouchers ("conch").</summary>
        public int Conch;
        public long Exp;
        public int Level = 1;
        public int Vip;

        public int GunCrgId = 1;
        public int GunLevel = 1;

        /// <summary>Bag: server item id (the client's item id + 10000) -> count.</summary>
        public readonly Dictionary<int, int> Items = new Dictionary<int, int>();

        /// <summary>The room and seat while at a table (0 when not).</summary>
        public int RoomId;
        public long TableId;
        public int SeatId;

        /// <summary>What changed outside a request ("udata", "gdata", "item", "message"); sent
        /// and cleared by the next update_notify.</summary>
        public readonly List<string> Changes = new List<string>();
    }
}
