// Part of the game server stand-in (not the real server): the answers to the socket requests,
// the shared helpers; the requests of each area are in Requests.*.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// One method per request, found in <see cref="table"/> by "cmd/action" (or "cmd" when the
    /// request has no action). A method gets the request's "params" and sends its replies
    /// through the session; it runs under State.SyncRoot. Unknown requests are logged and get no
    /// answer. Every reply's result carries gameId and userId. When a request changed the
    /// player's wallet or bag, a "chg" with the new totals follows its reply, and when it changed
    /// a red dot's count, a module_tip_update.
    /// </summary>
    public sealed partial class Requests
    {
        readonly State state;
        readonly Dictionary<string, Action<Session, JObject>> table = new Dictionary<string, Action<Session, JObject>>();

        public Requests(State state)
        {
            this.state = state;
            AddAccount();
            AddSocial();
            AddBag();
            AddShop();
            AddActivity();
            AddPlay();
            AddGuide();
        }

        int received;

        /// <summary>How many requests have come in so far, answered or not.</summary>
        public int Received => System.Threading.Volatile.Read(ref received);

        void On(string key, Action<Session, JObject> handler) => table[key] = handler;

        public void Handle(Session session, JObject msg)
        {
            System.Threading.Interlocked.Increment(ref received);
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
                lock (state.SyncRoot)
                {
                    handler(session, p);
                    if (session.User != null) { Flush(session.User); TipsDue(session); }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: socket: error on " + key + ": " + e);
            }
        }

        /// <summary>The connection ended: the player leaves its table and goes offline.</summary>
        public void Disconnect(Session session)
        {
            lock (state.SyncRoot)
            {
                User u = session.User;
                if (u == null || !state.Online.TryGetValue(u.UserId, out Session s) || s != session) return;
                LeaveTable(u, false);
                state.Online.Remove(u.UserId);
                Console.WriteLine("GameServer: socket: user " + u.UserId + " left");
            }
        }

        /// <summary>Once a second (and whenever a test calls it): tables bring in the fish groups
        /// due by the state's clock, the reliefs due are paid and the red dots changed are sent.</summary>
        public void Tick()
        {
            try
            {
                lock (state.SyncRoot)
                {
                    foreach (Table t in state.Tables.Values.ToList())
                        AdvanceTable(t);
                    foreach (Session s in state.Online.Values.ToList())
                    {
                        ReliefDue(s.User);
                        TipsDue(s);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: socket: error on tick: " + e);
            }
        }

        // ---- replies ----

        /// <summary>A result body: gameId, userId (of the actor), then the fields (an anonymous
        /// object or a JObject).</summary>
        JObject Body(User actor, object fields, int gameId = 0)
        {
            var r = new JObject { ["gameId"] = gameId == 0 ? state.GameId : gameId, ["userId"] = actor.UserId };
            if (fields != null)
                r.Merge(fields as JObject ?? JObject.FromObject(fields));
            return r;
        }

        void Reply(Session s, string cmd, string action, object fields, int gameId = 0) =>
            s.Send(cmd, action, Body(s.User, fields, gameId));

        /// <summary>Sends to a player if it is connected.</summary>
        void Push(User to, string cmd, string action, JObject body)
        {
            if (state.Online.TryGetValue(to.UserId, out Session s))
                s.Send(cmd, action, body);
        }

        /// <summary>"chg": the player's wallet and changed bag counts, after a change.</summary>
        void Flush(User u)
        {
            if (!u.Dirty) return;
            var itm = new JObject();
            foreach (int id in u.DirtyItems) itm[id.ToString()] = u.ItemCount(id);
            u.Dirty = false;
            u.DirtyItems.Clear();
            Push(u, "chg", null, Body(u, new { ud = new { chip = u.Gold, diamond = u.Diamond, conch = u.Conch }, itm }));
        }

        static JArray List(IEnumerable<Reward> rewards) =>
            new JArray(rewards.Select(r => new JObject { ["name"] = r.Name, ["count"] = r.Count }));

        /// <summary>Rewards as {"chip":n,"item:13106":n} (the shop's content2).</summary>
        static JObject Content(IEnumerable<Reward> rewards)
        {
            var o = new JObject();
            foreach (Reward r in rewards)
            {
                string key = r.Name.StartsWith("user:") ? r.Name.Substring(5) : r.Name;
                o[key] = ((long?)o[key] ?? 0) + r.Count;
            }
            return o;
        }

        // ---- wallet and bag ----

        static int ItemId(string name) => name.StartsWith("item:") && int.TryParse(name.Substring(5), out int id) ? id : 0;

        long Balance(User u, string name) => name switch
        {
            "user:chip" => u.Gold,
            "user:diamond" => u.Diamond,
            "user:conch" => u.Conch,
            "user:medal" => u.Medal,
            _ => u.ItemCount(ItemId(name)),
        };

        /// <summary>Adds (or with a negative count takes) to the wallet or bag and marks the
        /// change for the "chg" and the next update_notify. A new stack of a limited-life item
        /// gets its expiry.</summary>
        void Add(User u, string name, long count)
        {
            if (count == 0) return;
            switch (name)
            {
                case "user:chip": u.Gold += count; break;
                case "user:diamond": u.Diamond += count; break;
                case "user:conch": u.Conch += count; break;
                case "user:medal": u.Medal += count; break;
                case "gangzhu": u.BallsPro += (int)count; break;
                default:
                    int id = ItemId(name);
                    if (id == 0) return;
                    int n = (int)Math.Min(Catalog.MaxItemCount, Math.Max(0, u.ItemCount(id) + count));
                    if (n == 0) { u.Items.Remove(id); u.ItemExpiry.Remove(id); }
                    else u.Items[id] = n;
                    if (n > 0 && !u.ItemExpiry.ContainsKey(id) && Catalog.ItemLifeDays.TryGetValue(id, out int days))
                        u.ItemExpiry[id] = state.Now + days * 86400L;
                    u.DirtyItems.Add(id);
                    Changed(u, "item");
                    break;
            }
            u.Dirty = true;
            Changed(u, "udata");
        }

        static void Changed(User u, string what)
        {
            if (!u.Changes.Contains(what)) u.Changes.Add(what);
        }

        /// <summary>Gives the rewards; returns them as a reward list.</summary>
        JArray Give(User u, IEnumerable<Reward> rewards)
        {
            var list = rewards.ToList();
            foreach (Reward r in list) Add(u, r.Name, r.Count);
            return List(list);
        }

        bool Has(User u, string name, long count) => Balance(u, name) >= count;

        /// <summary>Takes the cost when the player has all of it.</summary>
        bool Pay(User u, params Reward[] cost)
        {
            if (cost.Any(c => !Has(u, c.Name, c.Count))) return false;
            foreach (Reward c in cost) Add(u, c.Name, -c.Count);
            return true;
        }
    }
}
