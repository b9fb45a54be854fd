using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The fishing rooms of the "room_list" push (entry limits per room) and the flag that sends
    /// the player straight back into a game after a forced leave.
    /// </summary>
    public class RoomList
    {
        public class RoomInfo
        {
            public int roomId;
            public string roomName;
            public int minGold;
            public int minWeapon;
        }

        public static RoomList inst = new RoomList();

        /// <summary>
        /// Set before leaving a table (UnlockFishRoomBox); the lobby or the leave handler then
        /// starts a game at once and clears it.
        /// </summary>
        public bool autoQuickStart = false;

        private readonly Dictionary<int, RoomInfo> rooms = new Dictionary<int, RoomInfo>();

        /// <summary>
        /// Replaces the room table with the rooms of the message.
        /// </summary>
        public void Init(MsgRoomList msg)
        {
            rooms.Clear();
            if (msg.rooms == null)
                return;
            foreach (var room in msg.rooms)
            {
                rooms[room.roomId] = new RoomInfo
                {
                    roomId = room.roomId,
                    roomName = room.roomName,
                    minGold = room.minGold,
                    minWeapon = room.minWeapon,
                };
            }
        }

        /// <summary>
        /// Null when the server did not list the room.
        /// </summary>
        public RoomInfo GetRoomInfo(int roomId)
        {
            RoomInfo info;
            rooms.TryGetValue(roomId, out info);
            return info;
        }
    }
}
