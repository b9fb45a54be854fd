// Part of the game server stand-in (not the real server): robots at the tables, which a player's
// client hosts (it fires for them).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Requests
    {
        /// <summary>State.Robots robots take free seats of a table that a player opened (sit to
        /// the table, with that player's gun, a nuke, a super nuke and a laser); that player's
        /// client hosts them: game_send_robot_info names them and game_send_robot_fire_msg has each
        /// fire every half second. Their shots, catches and nukes come from the host with their
        /// seat (Actor); their weapons come on a timer (RobotWeapons); they leave with the host.</summary>
        void SeatRobots(Table t, User host)
        {
            var seated = new JArray();
            for (int i = 0; i < state.Robots && t.FreeSeat() > 0; i++)
            {
                int id = state.NextRobotId++;
                var r = new User
                {
                    UserId = id, Name = "渔夫" + id, Exp = 100, Gold = 100000, RobotHost = host.UserId,
                    WeaponId = host.CurWeaponId, CurWeaponId = host.CurWeaponId, Rng = new System.Random(state.Seed ^ id),
                };
                foreach (var (after, weapon) in Catalog.RobotWeapons)
                {
                    r.Weapons.Add((state.Clock() + after, weapon));
                    if (Catalog.Skills.TryGetValue(weapon, out var skill)) r.Items[skill.item] = r.ItemCount(skill.item) + 1;
                }
                r.Items[Catalog.Laser1] = 1;
                r.SeatId = t.FreeSeat();
                t.Seats[r.SeatId - 1] = r;
                r.RoomId = t.Room.RoomId;
                r.TableId = t.TableId;
                Broadcast(t, "sit", null, Body(r, new { player = PlayerInfo(r) }), r);
                seated.Add(new JObject { ["robot_id"] = id, ["seat_id"] = r.SeatId });
            }
            if (seated.Count == 0) return;
            Push(host, "game", "send_robot_info", Body(host, new { robot_info = seated }));
            foreach (User r in t.Players.Where(x => x.RobotHost == host.UserId))
                Push(host, "game", "send_robot_fire_msg", Body(r, new { fire_type = 1, fire_interval = 50 }));
        }

        /// <summary>Whom a table request acts for: the robot at robot_seatId when the player hosts
        /// it, else the player.</summary>
        User Actor(User u, JObject p)
        {
            int seat = (int?)p["robot_seatId"] ?? 0;
            User r = TableOf(u) is Table t && seat >= 1 && seat <= Table.SeatCount ? t.Seats[seat - 1] : null;
            return r != null && r.RobotHost == u.UserId ? r : u;
        }
    }
}
