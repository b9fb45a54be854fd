using System;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A seat's laser cannon (skill 2905 and up) from "laser_use" to "laser_end": the local player
    /// aims with a touch; every shot ("laser_fire", seat and UI point) draws the beam from the
    /// seat; at the end the win shows at the seat and the player's cannon comes back.
    /// </summary>
    public class GameEffectLaser : MonoBehaviour
    {
        int seatId;
        TouchListener listener;

        public void Init(long seatId, int skillId)
        {
            this.seatId = (int)seatId;
            Vector2 firePos = Position.GetFirePositionUI(Position.GetRelativeSeat(this.seatId));
            GameObject cannon = Asset.LoadPrefab(transform, "effect", "laser_cannon_" + skillId, true);
            if (cannon != null)
                cannon.transform.localPosition = firePos;
            if (this.seatId == Game.seatId)
            {
                listener = new TouchListener();
                listener.swallow = true;
                listener.onTouchBegin += pt => true;
                listener.onTouchMove += pt => EventCenter.Trigger("rotate_battery", Me.userId, pt);
                listener.onTouchEnd += OnTouchEnd;
                TouchEngine.Add(listener);
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("laser_fire", OnEventLaserFire);
            EventCenter.Listen("laser_end", OnEventLaserEnd);
        }

        void OnDisable()
        {
            EventCenter.Ignore("laser_fire", OnEventLaserFire);
            EventCenter.Ignore("laser_end", OnEventLaserEnd);
            if (listener != null)
                TouchEngine.Remove(listener);
        }

        /// <summary>
        /// The local shot shows at once and goes to the server (laser_shot); other seats come
        /// through "laser_fire".
        /// </summary>
        void OnTouchEnd(Vector2 ptUI)
        {
            Shoot(ptUI);
            NetSender.LaserShot(Position.Value2PercentUI(ptUI), seatId);
        }

        void OnEventLaserFire(object[] arr)
        {
            if (Convert.ToInt32(arr[0]) == seatId)
                Shoot((Vector2)arr[1]);
        }

        void Shoot(Vector2 ptUI)
        {
            Vector2 from = Position.GetFirePositionUI(Position.GetRelativeSeat(seatId));
            Vector2 dir = ptUI - from;
            GameObject beam = Asset.LoadPrefab(transform, "effect", "laser_beam", true);
            if (beam != null)
            {
                beam.transform.localPosition = from;
                beam.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90);
                Destroy(beam, 1f);
            }
            GameEffect.inst.ScreenShake_1();
            Audio.PlayEffect("explode");
        }

        /// <summary>
        /// Payload: seat, win.
        /// </summary>
        void OnEventLaserEnd(object[] arr)
        {
            if (Convert.ToInt32(arr[0]) != seatId)
                return;
            long win = Convert.ToInt64(arr[1]);
            if (win > 0)
                GameEffect.inst.GoldNum(seatId, Position.GetFirePositionUI(Position.GetRelativeSeat(seatId)), win);
            if (seatId == Game.seatId && Game.play != null)
                Game.play.isSkillLaser = false;
            Destroy(gameObject);
        }
    }
}
