using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
    /// <summary>
    /// The rooms of the game with their entry limits; RoomList.Init builds its room infos from it.
    /// </summary>
    public class MsgRoomList : MsgBase
    {
        public class Room
        {
            public int roomId;
            public string roomName;
            public int minGold;
            public int minWeapon;
        }

        public List<Room> rooms;

        public MsgRoomList(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            rooms = MsgJson.Get<List<Room>>(result, "rooms");
        }
    }
}
