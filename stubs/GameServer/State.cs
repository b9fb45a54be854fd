// Part of the game server stand-in (not the real server): the server's own state.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// Everything the stand-in server knows. Plain public fields so later work can add the
    /// logged-in user, gold, bag, table... Lock on <see cref="SyncRoot"/> when a change must be
    /// seen as a whole by the other front (HTTP and socket run on their own threads).
    /// </summary>
    public sealed class State
    {
        public readonly object SyncRoot = new object();

        /// <summary>The newest game (app) version; the client's appVersion is compared with it.</summary>
        public string GameVersion = "5.188.0";

        /// <summary>The version of the resources on the CDN; also written in the manifest.</summary>
        public int ResourceVersion = 1;

        /// <summary>Where a new app can be fetched; sent as "appURL".</summary>
        public string AppUrl = "";

        /// <summary>An appVersion lower than this must install the new app ("forceInstall").</summary>
        public string ForceInstallBelow = "5.0.0";

        /// <summary>Appended to the query text before its MD5 is taken (the "code" parameter).</summary>
        public string SignKey = "fish-local-sign-key";

        /// <summary>The game id the socket replies carry.</summary>
        public int GameId = 28;

        /// <summary>The players who have logged in on the socket, by sign-in token.</summary>
        public readonly Dictionary<string, User> Users = new Dictionary<string, User>();

        /// <summary>The id given to the next player whose token is not a number.</summary>
        public int NextUserId = 10001;

        /// <summary>The rooms of "room_list".</summary>
        public readonly List<Room> Rooms = new List<Room>
        {
            new Room { RoomId = 28001, Name = "初级场", MinGold = 0, MinWeapon = 1 },
            new Room { RoomId = 28002, Name = "中级场", MinGold = 10000, MinWeapon = 10 },
            new Room { RoomId = 28003, Name = "高级场", MinGold = 100000, MinWeapon = 100 },
            new Room { RoomId = 28005, Name = "大师场", MinGold = 1000000, MinWeapon = 500 },
            new Room { RoomId = 28006, Name = "至尊场", MinGold = 5000000, MinWeapon = 1000 },
        };

        /// <summary>The lobby notice ("user_hallNotice").</summary>
        public string HallNotice = "";

        /// <summary>The open in-room lottery type ("game_update_lottery_types").</summary>
        public string LotteryType = "";

        /// <summary>
        /// The player of a sign-in token, made on first use: a numeric token is the user id
        /// (the SDK stand-in issues it so), any other token gets the next free id.
        /// </summary>
        public User Login(string token)
        {
            if (Users.TryGetValue(token, out User user))
                return user;
            if (!int.TryParse(token, out int id) || id <= 0)
                id = NextUserId++;
            user = new User { Token = token, UserId = id, Name = "渔夫" + id };
            Users[token] = user;
            return user;
        }
    }

    public sealed class Room
    {
        public int RoomId;
        public string Name;
        public long MinGold;
        public int MinWeapon;
    }
}
