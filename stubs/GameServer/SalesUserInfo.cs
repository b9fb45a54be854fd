// Part of the game server stand-in (not the real server): the HTTP user-info lookup
// (fish3d/sales/getUserInfo) that the login screen and its account list ask for.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class SalesUserInfo
    {
        // When this server first saw each player (the stand-in keeps no account records of its own).
        static readonly ConditionalWeakTable<User, string> created = new ConditionalWeakTable<User, string>();

        /// <summary>
        /// The signed query carries clientId, time, token (the asker's sign-in token) and userId
        /// (the player looked up). The player is found among the server's users, made on first
        /// use as a socket login does. Reply: {"code":0,"result":{"code":0,"name","level",
        /// "vipLevel","createTime"}}; result.code 1 when the asker has no token or the id is bad.
        /// </summary>
        public static JObject Answer(State state, string query)
        {
            string signKey;
            lock (state.SyncRoot) signKey = state.SignKey;
            Dictionary<string, string> args = HttpFront.SignedArgs(query, signKey);
            if (args == null) return HttpFront.BadSign();

            args.TryGetValue("token", out string token);
            args.TryGetValue("userId", out string idText);
            if (string.IsNullOrEmpty(token) || !int.TryParse(idText, out int userId) || userId <= 0)
                return Reply(new JObject { ["code"] = 1, ["msg"] = "no such user" });

            lock (state.SyncRoot)
            {
                User user = null;
                foreach (User u in state.Users.Values)
                    if (u.UserId == userId) { user = u; break; }
                user = user ?? state.Login(userId.ToString());
                string since = created.GetValue(user, _ => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                return Reply(new JObject
                {
                    ["code"] = 0,
                    ["name"] = user.Name,
                    ["level"] = user.Level,
                    ["vipLevel"] = user.Vip,
                    ["createTime"] = since,
                });
            }
        }

        static JObject Reply(JObject result) => new JObject { ["code"] = 0, ["result"] = result };
    }
}
