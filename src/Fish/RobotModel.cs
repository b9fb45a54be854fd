/*
 * Tracks robot players in the room and drives them from server messages. Init subscribes to four
 * robot network messages and to the player enter and leave events; Release undoes these and
 * empties the shared robot table. OnRobotInfo registers robots under their ids with their seat and
 * host user. The fire, stop and skill handlers look up the robot by the message's userId, forward
 * the order to it and ignore unknown ids. Player enter and robot info each set isRobot, so the
 * flag ends up set whichever of the two arrives first.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Message names for the robot network handlers below, plus two event names.
    /// </summary>
    public class RobotEvent
    {
        public static string MSG_ROBOT_INFO = "game_send_robot_info";
        public static string MSG_ROBOT_FIRE = "game_send_robot_fire_msg";
        public static string MSG_ROBOT_FIRE_STOP = "game_send_robot_stop_msg";
        public static string MSG_ROBOT_SKILL_USE = "game_send_robot_skill_msg";
        public static string EVT_ROBOT_FIRE_VERIFY = "EVT_ROBOT_FIRE_VERIFY";
        public static string EVT_ROBOT_LASER_HIT_FISH = "EVT_ROBOT_LASER_HIT_FISH";
    }

    public class RobotModel : MsgBase
    {
        private static RobotModel _inst = null;
        /// <summary>
        /// Static, so it is shared by every instance and lives until Release clears it. It is keyed
        /// by the robot's own user id.
        /// </summary>
        private static Dictionary<long, Robot> allRobots = new Dictionary<long, Robot>();
        public static RobotModel Inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new RobotModel();
                }
                return _inst;
            }
        }
        /// <summary>
        /// Values below 5 are taken as seat ids and resolved to the seated player's user id; other
        /// values are taken as user ids. For example, 2 looks up the player at seat 2, while 10476
        /// is looked up directly. Returns true only for a registered robot whose host is the local
        /// user.
        /// </summary>
        public static bool isMyRobot(int seatIdOrUseId)
        {
            long userId = seatIdOrUseId;
            if (seatIdOrUseId < 5)
            {
                PlayerInfo player = Game.players.Get(seatIdOrUseId);
                if (player == null)
                {
                    return false;
                }
                userId = player.userId;
            }
            allRobots.TryGetValue(userId, out Robot robot);
            if (robot == null)
            {
                return false;
            }
            if (robot.hostUserId == Me.userId)
            {
                return true;
            }
            return false;
        }

        public void Init()
        {
            NetCenter.Listen(RobotEvent.MSG_ROBOT_FIRE, OnRobotFire);
            NetCenter.Listen(RobotEvent.MSG_ROBOT_FIRE_STOP, OnRobotFireStop);
            NetCenter.Listen(RobotEvent.MSG_ROBOT_SKILL_USE, OnRobotUseSkill);
            NetCenter.Listen(RobotEvent.MSG_ROBOT_INFO, OnRobotInfo);
            EventCenter.Listen("player_enter", OnEvtPlayerEnter);
            EventCenter.Listen("player_leave", OnPlayerLeave);
        }

        public void Release()
        {
            NetCenter.Ignore(RobotEvent.MSG_ROBOT_FIRE, OnRobotFire);
            NetCenter.Ignore(RobotEvent.MSG_ROBOT_FIRE_STOP, OnRobotFireStop);
            NetCenter.Ignore(RobotEvent.MSG_ROBOT_SKILL_USE, OnRobotUseSkill);
            NetCenter.Ignore(RobotEvent.MSG_ROBOT_INFO, OnRobotInfo);
            EventCenter.Ignore("player_leave", OnPlayerLeave);
            EventCenter.Ignore("player_enter", OnEvtPlayerEnter);
            // Drops all robots; only later robot info messages rebuild the table.
            allRobots.Clear();
        }

        /// <summary>
        /// Marks an entering player as a robot when OnRobotInfo has already registered its id. The
        /// reverse order is handled in OnRobotInfo.
        /// </summary>
        void OnEvtPlayerEnter(params object[] arr)
        {
            PlayerInfo playerInfo = (PlayerInfo)arr[0];
            if (allRobots.ContainsKey(playerInfo.userId))
            {
                playerInfo.isRobot = true;
            }
        }

        void OnPlayerLeave(params object[] arr)
        {
            // An event without arguments is ignored; otherwise the first argument is the leaving
            // user's id as an int.
            if (arr.Length == 0)
            {
                return;
            }
            int userId = (int)arr[0];
            if (allRobots.ContainsKey(userId))
            {
                allRobots.TryGetValue(userId, out Robot robot);
                // Before removal, the robot's seat is cleared of its bullets, lock state and lock
                // effect, so nothing keeps acting for it.
                Game.bulletManager.Reset(robot.seatId);
                EventCenter.Trigger("set_lock_stat", robot.seatId, false, false);
                GameEffect.inst.UnLockEffect(robot.seatId);
                allRobots.Remove(userId);
            }
        }
        void OnRobotInfo(object obj)
        {
            // Payload fields sit under "result", and its userId is the host of every robot listed
            // in robot_info.
            JObject jo = (JObject)((JObject)obj).GetValue("result");

            long userId = Long(jo, "userId");
            JArray robotInfos = (JArray)jo.GetValue("robot_info");
            for (int i = 0; i < robotInfos.Count; i++)
            {
                JObject itemInfo = (JObject)robotInfos[i];
                long robotId = Long(itemInfo, "robot_id");
                int seatId = Int(itemInfo, "seat_id");
                Robot robot;
                // A new id creates the robot with its seat. An id that is already known keeps its
                // stored seat and only has its host updated below.
                if (!allRobots.ContainsKey(robotId))
                {
                    robot = new Robot(robotId, seatId);
                    allRobots.Add(robotId, robot);
                }
                else
                {
                    allRobots.TryGetValue(robotId, out robot);
                }
                // Marks the player as a robot if already seated; otherwise OnEvtPlayerEnter does
                // this on entry.
                PlayerInfo playerInfo = Game.players.Get(robotId);
                if (playerInfo != null)
                {
                    playerInfo.isRobot = true;
                }
                // The last message wins: a robot listed again under another host moves to that
                // host.
                robot.hostUserId = userId;
            }
        }

        /// <summary>
        /// {"cmd":"game",
        /// "result":{"action":"send_robot_fire_msg","gameId":28,"userId":10476,"fire_type":1,"fire_interval":15}}
        /// </summary>
        /// <param name="obj"></param>
        void OnRobotFire(object obj)
        {
            JObject jo = (JObject)((JObject)obj).GetValue("result");
            int fireType = Int(jo, "fire_type");
            int fireInterval = Int(jo, "fire_interval");
            long userId = Long(jo, "userId");
            if (!allRobots.ContainsKey(userId))
            {
                return;
            }
            allRobots.TryGetValue(userId, out Robot robot);
            // fire_type and fire_interval are passed through unchanged; the sample above gives
            // type 1 and interval 15.
            robot.Fire(fireType, fireInterval);
        }

        void OnRobotFireStop(object obj)
        {
            JObject jo = (JObject)((JObject)obj).GetValue("result");
            long userId = Long(jo, "userId");
            if (!allRobots.ContainsKey(userId))
            {
                return;
            }
            allRobots.TryGetValue(userId, out Robot robot);
            robot.FireStop();
        }

        void OnRobotUseSkill(object obj)
        {
            JObject jo = (JObject)((JObject)obj).GetValue("result");
            long userId = Long(jo, "userId");
            if (!allRobots.ContainsKey(userId))
            {
                return;
            }
            // skill_type is read only for a known robot and forwarded as is.
            int skillType = Int(jo, "skill_type");
            allRobots.TryGetValue(userId, out Robot robot);
            robot.UseSkill(skillType);
        }

      
        public void RobotSit()
        {
        }

        /// <summary>
        /// {"cmd":"game","result":{"action":"send_robot_fire_msg","gameId":28,"userId":10476,"fire_type":1,"fire_interval":15}}
        /// </summary>
        public void RobotFire()
        {
            // Feeds a fixed sample straight into OnRobotFire. It acts only if user 10476 is in the
            // robot table.
            JObject test = JObject.Parse("{\"cmd\":\"game\",\"result\":{\"action\":\"send_robot_fire_msg\",\"gameId\":28,\"userId\":10476,\"fire_type\":1,\"fire_interval\":15}}");
            OnRobotFire(test);
        }


        /// <summary>
        /// {"cmd":"game","result":{"action":"send_robot_stop_msg","gameId":28,"userId":10476}}
        /// </summary>
        public void RobotFireStop()
        {
            Debug.LogError("RobotFireStop");
            // Does the same as RobotFire, but for the stop handler.
            JObject test = JObject.Parse("{\"cmd\":\"game\",\"result\":{\"action\":\"send_robot_stop_msg\",\"gameId\":28,\"userId\":10476}}");
            OnRobotFireStop(test);
        }

        /// <summary>
        /// {"cmd":"focus_use","result":{"gameId":28,"seatId":1,"useDmd":0,"reason":0}}
        /// </summary>
        public void RobotUseLock()
        {
            JObject test = JObject.Parse("{\"cmd\":\"focus_use\",\"result\":{\"gameId\":28,\"seatId\":1,\"useDmd\":0,\"reason\":0}}");
            Debug.LogError($"RobotUseSkill {test}");
            // Unlike RobotFire, this method and the two below publish their sample on the
            // "TEST_MSG" event rather than calling a handler directly.
            EventCenter.Trigger("TEST_MSG", test);
        }
        /// <summary>
        /// 炸弹的信息
        /// </summary>
        public void RobotUseBomb()
        {
            // Publishes a bomb-use sample and then a skill message with skill_type 5110, in that
            // order.
            JObject test1 = JObject.Parse("{\"cmd\":\"nbomb_use\",\"result\":{\"gameId\":28,\"seatId\":1,\"useDmd\":0}}");
            EventCenter.Trigger("TEST_MSG", test1);
            JObject test2 = JObject.Parse("{\"cmd\":\"game\",\"result\":{\"action\":\"send_robot_skill_msg\",\"gameId\":28,\"userId\":10476,\"skill_type\":5110}}");
            EventCenter.Trigger("TEST_MSG", test2);
        }

        /// <summary>
        /// {"cmd":"game","result":{"action":"send_robot_skill_msg","gameId":28,"userId":10476,"skill_type":5110}}
        /// </summary>
        public void RobotUseLaser()
        {
            JObject test = JObject.Parse("{\"cmd\":\"game\",\"result\":{\"action\":\"send_robot_skill_msg\",\"gameId\":28,\"userId\":10476,\"skill_type\":5110}}");
            EventCenter.Trigger("TEST_MSG", test);
        }
    }
}
