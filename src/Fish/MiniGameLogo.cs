/*
 * Marks a seat as playing a mini game. It is placed at that seat's swing position on Start and
 * destroyed when a mini_game_end or player_leave event names the same seat.
 */
using UnityEngine;

namespace Fish
{
    public class MiniGameLogo : MonoBehaviour
    {
        public int seatId;
        // Start is called before the first frame update
        void Start()
        {
            gameObject.transform.localPosition = Position.GetSwingPositionUI(Position.GetRelativeSeat(seatId));
        }

        void OnEnable()
        {
            EventCenter.Listen("mini_game_end", OnEventMiniGameOver);
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        void OnDisable()
        {
            EventCenter.Ignore("mini_game_end", OnEventMiniGameOver);
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }

        private void OnEventMiniGameOver(params object[] arr)
        {
            // Both events carry the seat in their second argument.
            int seatId = (int) arr[1];
            if (seatId == this.seatId)
            {
                Destroy(this.gameObject);
            }
        }

        private void OnEventPlayerLeave(params object[] arr)
        {
            long playerId = long.Parse(arr[0].ToString());
            int seatId = (int) arr[1];
            if (seatId == this.seatId)
            {
                Destroy(this.gameObject);
            }
        }
        
    }
}
