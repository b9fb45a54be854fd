// Part of the game server stand-in (not the real server): the robots' weapons: a hosted robot
// throws its nukes through its host's client, and the stand-in fires a robot's laser itself.
using System.Linq;

namespace GameServer
{
    public sealed partial class Requests
    {
        /// <summary>The robots' weapons due at the table (Catalog.RobotWeapons, seconds after a
        /// robot sat): a nuke (5110) or super nuke (5111) that its host's client throws for it
        /// (game_send_robot_skill_msg, then its nbomb_use and nbomb_shot), or its laser, which
        /// the stand-in fires: laser_use, two seconds later laser_shot at a rolled point, a
        /// laser_penetrate for each ordinary fish it kills (the first Catalog.LaserFish on the
        /// table, at the robot's bet) and laser_release with the win.</summary>
        void RobotWeapons(Table t, double now)
        {
            foreach (User r in t.Players.Where(x => x.RobotHost != 0).ToList())
            {
                foreach (var due in r.Weapons.Where(w => w.at <= now).ToList())
                {
                    r.Weapons.Remove(due);
                    User host = state.FindUser(r.RobotHost);
                    switch (due.weapon)
                    {
                        case "nbomb_use":
                        case "supper_nbomb_use":
                            if (host != null)
                                Push(host, "game", "send_robot_skill_msg", Body(r, new { skill_type = due.weapon == "nbomb_use" ? 5110 : 5111 }));
                            break;
                        case "laser_use":
                            if (!Pay(r, Reward.Item(Catalog.Laser1, 1))) break;
                            Broadcast(t, "laser_use", null, Body(r, new { seatId = r.SeatId, reason = 0, skillId = Catalog.LaserSkill }));
                            r.Weapons.Add((now + 2, "laser_shot"));
                            break;
                        case "laser_shot":
                            float x = (20 + t.Roll(r.UserId, 60)) / 100f, y = (30 + t.Roll(-r.UserId, 40)) / 100f;
                            Broadcast(t, "laser_shot", null, Body(r, new { seatId = r.SeatId, x, y }));
                            var items = BlowUp(r, t, Catalog.LaserFish, Catalog.WeaponMultiple(r.CurWeaponId));
                            foreach (var kv in items)
                                Broadcast(t, "laser_penetrate", null, Body(r, new { seatId = r.SeatId, fId = int.Parse(kv.Key), isCatched = true, items = new[] { new { name = "user:chip", count = kv.Value } } }));
                            Broadcast(t, "laser_release", null, Body(r, new { seatId = r.SeatId, win = items.Values.Sum() }));
                            break;
                    }
                }
            }
        }
    }
}
