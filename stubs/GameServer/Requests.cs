// Part of the game server stand-in (not the real server): the answers to the socket requests.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// One method per request, found in <see cref="table"/> by "cmd/action" (or "cmd" when the
    /// request has no action). A method gets the request's "params" and sends its replies
    /// through the session; it runs under State.SyncRoot. Unknown requests are logged and get no
    /// answer. Every reply's result carries gameId and userId.
    /// </summary>
    public sealed class Requests
    {
        readonly State state;
        readonly Dictionary<string, Action<Session, JObject>> table;

        public Requests(State state)
        {
            this.state = state;
            table = new Dictionary<string, Action<Session, JObject>>
            {
                ["bind_user"] = Login,
                ["user_info"] = UserInfo,
                ["game/data"] = GameData,
                ["item/list"] = ItemList,
                ["message/list"] = MessageList,
                ["update_notify"] = UpdateNotify,
                ["user/hallNotice"] = HallNotice,
                ["game/update_lottery_types"] = LotteryTypes,
            };
        }

        public void Handle(Session session, JObject msg)
        {
            string cmd = (string)msg["cmd"];
            JObject p = msg["params"] as JObject ?? new JObject();
            string action = (string)p["action"];
            string key = action == null ? cmd : cmd + "/" + action;
            if (!table.TryGetValue(key ?? "", out var handler))
            {
                Console.Error.WriteLine("GameServer: socket: no answer to " + msg.ToString(Formatting.None));
                return;
            }
            if (session.User == null && key != "bind_user")
            {
                Console.Error.WriteLine("GameServer: socket: " + key + " before login, ignored");
                return;
            }
            try
            {
                lock (state.SyncRoot) handler(session, p);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: socket: error on " + key + ": " + e);
            }
        }

        JObject Result(Session session)
        {
            return new JObject { ["gameId"] = state.GameId, ["userId"] = session.User.UserId };
        }

        // ---- session ----

        /// <summary>bind_user {token}: loads or makes the player, then pushes what the client
        /// needs to finish its login: user_info, game_data, item_list, room_list.</summary>
        void Login(Session session, JObject p)
        {
            string token = (string)p["token"];
            if (string.IsNullOrEmpty(token))
            {
                Console.Error.WriteLine("GameServer: socket: bind_user without a token");
                return;
            }
            session.User = state.Login(token);
            Console.WriteLine("GameServer: socket: user " + session.User.UserId + " logged in");
            UserInfo(session, p);
            GameData(session, p);
            ItemList(session, p);
            RoomList(session);
        }

        void UserInfo(Session session, JObject p)
        {
            User u = session.User;
            JObject result = Result(session);
            result["udata"] = new JObject
            {
                ["name"] = u.Name,
                ["sex"] = u.Sex,
                ["purl"] = u.Purl,
                ["chip"] = u.Gold,
                ["diamond"] = u.Diamond,
                ["conch"] = u.Conch,
                ["exp"] = u.Exp,
                ["level"] = u.Level,
                ["vipLevel"] = u.Vip,
            };
            session.Send("user_info", null, result);
        }

        void GameData(Session session, JObject p)
        {
            User u = session.User;
            JObject result = Result(session);
            result["gdata"] = new JObject
            {
                ["exp"] = u.Exp,
                ["level"] = u.Level,
                ["new_exp"] = u.Exp,
                ["new_level"] = u.Level,
                ["gunCrgId"] = u.GunCrgId,
                ["gunLevel"] = u.GunLevel,
                ["nowServerTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0,
            };
            session.Send("game", "data", result);
        }

        void ItemList(Session session, JObject p)
        {
            var items = new JArray();
            foreach (var kv in session.User.Items)
            {
                if (kv.Value <= 0) continue;
                items.Add(new JObject
                {
                    ["id"] = kv.Key,
                    ["kindId"] = kv.Key,
                    ["name"] = "item:" + kv.Key,
                    ["count"] = kv.Value,
                    ["actions"] = new JArray(),
                });
            }
            JObject result = Result(session);
            result["tabs"] = new JArray { new JObject { ["name"] = "bag", ["items"] = items } };
            session.Send("item", "list", result);
        }

        void RoomList(Session session)
        {
            var rooms = new JArray();
            foreach (Room r in state.Rooms)
            {
                rooms.Add(new JObject
                {
                    ["roomId"] = r.RoomId,
                    ["roomName"] = r.Name,
                    ["minGold"] = r.MinGold,
                    ["minWeapon"] = r.MinWeapon,
                });
            }
            JObject result = Result(session);
            result["rooms"] = rooms;
            session.Send("room", "list", result);
        }

        /// <summary>update_notify: what changed since the last ask ("udata", "gdata", "item",
        /// "message"); the client asks again for each.</summary>
        void UpdateNotify(Session session, JObject p)
        {
            JObject result = Result(session);
            result["changes"] = new JArray(session.User.Changes.ToArray());
            session.User.Changes.Clear();
            session.Send("update_notify", null, result);
        }

        void MessageList(Session session, JObject p)
        {
            JObject result = Result(session);
            result["typeid"] = (int?)p["typeid"] ?? 1;
            result["code"] = 0;
            result["msgCnt"] = 0;
            result["recvCnt"] = 0;
            result["readid"] = 0;
            result["msgs"] = new JArray();
            session.Send("message", "list", result);
        }

        void HallNotice(Session session, JObject p)
        {
            JObject result = Result(session);
            result["notice"] = state.HallNotice;
            session.Send("user", "hallNotice", result);
        }

        void LotteryTypes(Session session, JObject p)
        {
            JObject result = Result(session);
            result["openType"] = state.LotteryType;
            session.Send("game", "update_lottery_types", result);
        }
    }
}
