using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Shots of the table announced by "fire_broadcast", waiting for GameView to fly them (as
    /// FishManager keeps the fish waves for it). One per table, made by Game.Init.
    /// </summary>
    public class BulletManager
    {
        public class Shot
        {
            public int seatId;
            public long bulletId;
            public int cannonId;
            public int lockFishId;
            public Vector2 targetUI;
        }

        private readonly List<Shot> shots = new List<Shot>();

        public void Cache(long seatId, long bulletId, bool isFury, PlayerInfo.WeaponInfo weapon, int lockFishId, Vector2 targetUI)
        {
            PlayerInfo player = Game.players != null ? Game.players.Get(seatId) : null;
            shots.Add(new Shot
            {
                seatId = (int)seatId,
                bulletId = bulletId,
                cannonId = player != null ? player.cannonId : 0,
                lockFishId = lockFishId,
                targetUI = targetUI,
            });
        }

        /// <summary>
        /// The oldest waiting shot, or null.
        /// </summary>
        public Shot Fetch()
        {
            if (shots.Count == 0)
                return null;
            Shot shot = shots[0];
            shots.RemoveAt(0);
            return shot;
        }

        /// <summary>
        /// Drops a seat's shots, waiting and flying (its player or robot has left).
        /// </summary>
        public void Reset(int seatId)
        {
            shots.RemoveAll(s => s.seatId == seatId);
            if (GameView.inst != null)
                GameView.inst.BulletDie(seatId, 0);
        }
    }
}
