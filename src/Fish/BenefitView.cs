/*
 * Reacts to bankruptcy in the game scene. A "bankrupt" event for the local seat opens the benefit
 * popup. For any other seat it places a mark at that seat's on-screen position, taken relative to
 * the local seat. The mark is destroyed when that player's gold rises above zero or the player
 * leaves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Game overlay for bankruptcy ("bankrupt", seat): the local player gets the relief popup,
    /// other seats a bankrupt mark that goes when their gold comes back or they leave.
    /// </summary>
    public class BenefitView : MonoBehaviour
    {
        /// <summary>
        /// Maps a seat id to its bankrupt mark, with at most one mark per seat; RemoveMark is the
        /// only place entries are taken out.
        /// </summary>
        private readonly Dictionary<int, GameObject> marks = new Dictionary<int, GameObject>();

        void OnEnable()
        {
            EventCenter.Listen("bankrupt", OnEventBankrupt);
            EventCenter.Listen("gold_info_change", OnEventGoldChange);
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        void OnDisable()
        {
            EventCenter.Ignore("bankrupt", OnEventBankrupt);
            EventCenter.Ignore("gold_info_change", OnEventGoldChange);
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }

        void OnEventBankrupt(object[] arr)
        {
            int seatId = System.Convert.ToInt32(arr[0]);
            if (seatId == Game.seatId)
            {
                UIPopup.Load("ui_game", "benefit", true);
                return;
            }
            // A second bankrupt event for the same seat keeps the existing mark instead of
            // stacking another.
            if (marks.ContainsKey(seatId))
                return;
            GameObject mark = Asset.LoadPrefab(transform, "ui_game", "bankrupt_mark", true);
            if (mark == null)
                return;
            mark.transform.localPosition = Position.GetSeatPositionUI(Position.GetRelativeSeat(seatId));
            marks[seatId] = mark;
        }

        /// <summary>
        /// Payload: user id, gold.
        /// </summary>
        void OnEventGoldChange(object[] arr)
        {
            // Gold of zero or less leaves the mark; only a positive amount for a known user clears
            // it.
            if (Game.players == null || long.Parse(arr[1].ToString()) <= 0)
                return;
            PlayerInfo player = Game.players.Get(long.Parse(arr[0].ToString()));
            if (player != null)
                RemoveMark(player.seatId);
        }

        void OnEventPlayerLeave(object[] arr)
        {
            RemoveMark((int)arr[1]);
        }

        void RemoveMark(int seatId)
        {
            GameObject mark;
            if (marks.TryGetValue(seatId, out mark))
            {
                // The entry is removed even when the mark object was already destroyed, so the
                // seat can get a new mark later.
                marks.Remove(seatId);
                if (mark != null)
                    Destroy(mark);
            }
        }
    }
}
