// Part of the game server stand-in (not the real server): the new-player guide.
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Requests
    {
        /// <summary>Missions of the guide (the client holds a track and a prompt for each), and
        /// the experience its end gives: the player is no longer a new one (exp 0).</summary>
        const int GuideMissions = 2;
        const long GuideExp = 100;

        void AddGuide()
        {
            On("game/commit_user_guide_mission", CommitGuideMission);
        }

        /// <summary>A new player's current guide mission (game data "userGuideStep"), from the
        /// missions done; 0 for a player who is not new.</summary>
        static int GuideMission(User u) => u.Exp == 0 ? u.Counter("guide") + 1 : 0;

        /// <summary>game/commit_user_guide_mission {mission_id}: the current mission is done (reason
        /// 1: it is not the current one); the answer names the next, 0 once the last is done.</summary>
        void CommitGuideMission(Session s, JObject p)
        {
            User u = s.User;
            int mission = GuideMission(u);
            int reason = mission > 0 && (int?)p["mission_id"] == mission ? 0 : 1;
            if (reason == 0 && u.Bump("guide") == GuideMissions)
            {
                u.Exp += GuideExp;
                Changed(u, "udata");
            }
            Reply(s, "game", "commit_user_guide_mission", new { reason, next_mission_id = GuideMission(u) });
        }
    }
}
