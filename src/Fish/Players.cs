/*
 * Indexes the table's players in one dictionary under two keys each, the user id and the seat id
 * cast to long, so Get accepts either. Entering and leaving keep both keys in step.
 */
using System.Collections.Generic;

namespace Fish {
	public class Players {
		private Dictionary<long, PlayerInfo> players = new Dictionary<long, PlayerInfo>();

		public Players(MsgTableInfo tableInfo) {
			for(int i=0; i<tableInfo.players.Count; i++) {
				PlayerInfo playerInfo = new PlayerInfo(tableInfo.players[i]);
				// A repeated user id drops its earlier keys before both keys are added again.
				if(players.ContainsKey(playerInfo.userId)){
					players.Remove(playerInfo.userId);
					players.Remove(playerInfo.seatId);
				}
				players.Add(playerInfo.userId, playerInfo);
				players.Add((long)playerInfo.seatId, playerInfo);
			}
		}

		public Players(PlayerInfo[] _players) {
			for(int i=0; i<_players.Length; i++) {
				PlayerInfo playerInfo = _players[i];
				if(players.ContainsKey(playerInfo.userId)){
					players.Remove(playerInfo.userId);
					players.Remove(playerInfo.seatId);
				}
				players.Add(playerInfo.userId, playerInfo);
				players.Add((long)playerInfo.seatId, playerInfo);
			}

		}

		/// <summary>
		/// Null when the local user is not seated at this table.
		/// </summary>
		public PlayerInfo me {
			get {
				if (players.ContainsKey (Me.userId)) {
					return players [Me.userId];
				}
				return null;
			}
		}

		public PlayerInfo Get(long playerIdOrSeatId) {
			if (players.ContainsKey (playerIdOrSeatId)) {
				return players [playerIdOrSeatId];
			}
			return null;
		}

		public PlayerInfo PlayerEnter(MsgSit msg) {
			return PlayerEnter(new PlayerInfo(msg.player));
		}

        public PlayerInfo PlayerEnter(PlayerInfo playerInfo)
        {
            // Removes the old seat key read from the stored player, so a player changing seats
            // leaves no stale seat entry.
            if (players.ContainsKey(playerInfo.userId))
            {
                players.Remove(players[playerInfo.userId].seatId);
                players.Remove(playerInfo.userId);
            }
            players.Add(playerInfo.userId, playerInfo);
            players.Add(playerInfo.seatId, playerInfo);
            return playerInfo;
        }

		public void PlayerLeave(MsgLeave msg) {
			// Unknown users are ignored; otherwise both keys are removed.
			if(!players.ContainsKey((long)msg.userId)){
				return;
			}
			PlayerInfo playerInfo = players[(long)msg.userId];
			players.Remove((long)msg.userId);
			players.Remove((long)playerInfo.seatId);
		}
	}
}
