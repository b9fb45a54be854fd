/*
 * Closes the box-rewards window; in the game scene it first sends each gift flying toward the
 * player's cannon.
 */
using UnityEngine;

namespace Fish
{
	public class competitionGetBoxRewards:MonoBehaviour 
	{
        private float recoveryTime = 0.7f;

        public GameObject[] gifts;

        // Use this for initialization
        void Start ()
		{

        }

		// Update is called once per frame
		void Update () 
		{

		}

		public void CloseWnd()
		{
            // Destruction waits recoveryTime, the same 0.7 s the gift animations take, so they
            // finish before the window goes.
            Destroy(this.gameObject, recoveryTime);
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "game")
            {
                ItemRecoveryGame();
            }
        }
        
		private void ItemRecoveryGame()
        {
            // The target is the same for every gift: the cannon position of the player's relative
            // seat.
            int relSeat = Position.GetRelativeSeat(Game.seatId);
            for(int i=0;i<gifts.Length; i++)
            {
                GameObject gift = gifts[i];
                Vector2 endPos = Position.GetCannonPositionUI(relSeat);
                // Spawn runs the move and the shrink to 0.2 scale together.
                gift.RunAction(GAction.Spawn(
                    GAction.MoveTo(recoveryTime, endPos).Ease(EaseType.QuadOut),
                    GAction.ScaleTo(recoveryTime, 0.2f, 0.2f)));
            }
            
        }
    }
}
