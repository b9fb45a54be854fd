using System;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A seat's nuke (5110) or super nuke (5111) from "nbomb_use" to "nbomb_explode": the local
    /// player picks the target with a touch; "nbomb_fire" (seat, target in percent) flies the
    /// bomb there and "nbomb_explode" (seat, win) blows it up and shows the win.
    /// </summary>
    public class GameEffectNbomb : MonoBehaviour
    {
        int seatId;
        int skillId;
        TouchListener listener;
        GameObject bomb;
        Vector2 target;

        public void Init(int seatId, int skillId)
        {
            this.seatId = seatId;
            this.skillId = skillId;
            bomb = Asset.LoadPrefab(transform, "effect", "nbomb_" + skillId, true);
            if (bomb != null)
                bomb.transform.localPosition = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            if (seatId == Game.seatId)
            {
                listener = new TouchListener();
                listener.swallow = true;
                listener.onTouchBegin += pt => true;
                listener.onTouchEnd += OnTouchEnd;
                TouchEngine.Add(listener);
            }
            else if (RobotModel.isMyRobot(seatId))
            {
                // A robot hosted here throws its bomb at a random point.
                Shoot(Robot.GetRandomFirePos());
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("nbomb_fire", OnEventFire);
            EventCenter.Listen("nbomb_explode", OnEventExplode);
        }

        void OnDisable()
        {
            EventCenter.Ignore("nbomb_fire", OnEventFire);
            EventCenter.Ignore("nbomb_explode", OnEventExplode);
            if (listener != null)
                TouchEngine.Remove(listener);
        }

        /// <summary>
        /// The touch is taken once: the bomb flies there and the shot goes to the server.
        /// </summary>
        void OnTouchEnd(Vector2 ptUI)
        {
            TouchEngine.Remove(listener);
            listener = null;
            Shoot(ptUI);
        }

        void Shoot(Vector2 ptUI)
        {
            FlyTo(ptUI);
            NetSender.NbombShot(skillId, Position.Value2PercentUI(ptUI), seatId);
        }

        void OnEventFire(object[] arr)
        {
            // The local player's (or hosted robot's) bomb already flew on the shot.
            if (Convert.ToInt32(arr[0]) != seatId || seatId == Game.seatId || RobotModel.isMyRobot(seatId))
                return;
            Vector2 percent = (Vector2)arr[1];
            FlyTo(Position.Percent2ValueUI(percent.x, percent.y));
        }

        void FlyTo(Vector2 ptUI)
        {
            target = ptUI;
            if (bomb != null)
                bomb.RunAction(GAction.MoveTo(1f, ptUI));
        }

        void OnEventExplode(object[] arr)
        {
            if (Convert.ToInt32(arr[0]) != seatId)
                return;
            long win = Convert.ToInt64(arr[1]);
            GameObject boom = Asset.LoadPrefab(GameEffect.inst.transform, "effect", "fish_explode_custom", true);
            if (boom != null)
            {
                boom.transform.localPosition = target;
                Destroy(boom, 3f);
            }
            GameEffect.inst.ScreenShake_2();
            Audio.PlayEffect("explode");
            if (win > 0)
                GameEffect.inst.GoldNum(seatId, target, win);
            Destroy(gameObject);
        }
    }
}
