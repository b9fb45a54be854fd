using System.Collections;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A server robot seated at the table that this client hosts (RobotModel): the host fires and
    /// uses skills on its behalf, as the server's robot messages ask.
    /// </summary>
    public class Robot
    {
        public long robotId;
        public int seatId;
        /// <summary>The user whose client runs this robot.</summary>
        public long hostUserId;

        private Coroutine firing;
        private long bulletId;

        public Robot(long robotId, int seatId)
        {
            this.robotId = robotId;
            this.seatId = seatId;
        }

        /// <summary>
        /// A random aim point in the middle part of the table (UI space).
        /// </summary>
        public static Vector2 GetRandomFirePos()
        {
            return new Vector2(Random.Range(-0.4f, 0.4f) * Position.uiWidth, Random.Range(-0.3f, 0.3f) * Position.uiHeight);
        }

        /// <summary>
        /// Starts shooting every fireInterval hundredths of a second ("send_robot_fire_msg").
        /// </summary>
        public void Fire(int fireType, int fireInterval)
        {
            FireStop();
            if (GameView.inst != null)
                firing = GameView.inst.StartCoroutine(FireLoop(Mathf.Max(fireInterval, 1) / 100f));
        }

        public void FireStop()
        {
            if (firing != null && GameView.inst != null)
                GameView.inst.StopCoroutine(firing);
            firing = null;
        }

        IEnumerator FireLoop(float interval)
        {
            while (true)
            {
                yield return new WaitForSeconds(interval);
                PlayerInfo player = Game.players != null ? Game.players.Get(seatId) : null;
                if (player == null || player.gold < player.curWeapon.costGold)
                    continue;
                Vector2 target = GetRandomFirePos();
                EventCenter.Trigger("rotate_battery", robotId, target);
                // The bullet is shown from the server's fire_broadcast.
                NetSender.Fire(++bulletId, Position.Value2PercentUI(target), player.lockFishId, seatId);
            }
        }

        /// <summary>
        /// Uses a skill for the robot ("send_robot_skill_msg": 5110 nuke, 5111 super nuke); the
        /// bomb then flies to a random point (GameEffectNbomb).
        /// </summary>
        public void UseSkill(int skillType)
        {
            if (skillType == 5110 || skillType == 5111)
                NetSender.NbombUse(skillType, seatId);
        }
    }
}
