/*
 * Shows a card dropping at a fish's position and, 2 s later, flies it to its owner. For the local
 * seat it counts the card, flies to the bottom-right corner, shrinks to 0.7 and requests mini-game
 * data. For other seats it shrinks toward that seat's battery position and is removed.
 */
using UnityEngine;

namespace Fish
{
    public class MiniGameCardDrop : MonoBehaviour
    {
        public Animator cardAni;
        int seatId;
        // Start is called before the first frame update
        void Start()
        {
        }

        /// <summary>
        /// 展示落卡
        /// </summary>
        public void ShowCardDrop(Vector2 fishPos,int sId)
        {
            // Kept for ShowCardRotate, which runs later through Invoke.
            this.seatId = sId;
            transform.localPosition = fishPos;
            cardAni.SetInteger("cardAniType",2);
            Invoke("ShowCardRotate",2);
        }

        private void ShowCardRotate()
        {
            if(seatId == Game.seatId)
            {
                Vector2 pos;
                if (Achievement.inst.isShowAchievement){
                    pos = new Vector2(Position.halfUIWidth  - 130, 140 - Position.halfUIHeight);
                }
                else{
                    pos = new Vector2(Position.halfUIWidth - 50, 140 - Position.halfUIHeight);
                }
                // Counted before the flight starts; MiniGameCard.OnBtnCard lowers the count again.
                MiniGame.Inst.cardNum ++;
                cardAni.SetInteger("cardAniType", 3);
                this.gameObject.RunAction(GAction.Sequence(
                    GAction.Spawn(
                        GAction.MoveTo(1f, pos),
                        GAction.ScaleTo(1f, 0.7f, 0.7f, 1)
                    ),
                    GAction.CallFunc(() =>
                    {
                        // Requests fresh mini-game data only after the card has arrived, then
                        // destroys the card.
                        EventCenter.Trigger("get_mini_game_data", true);
                        Destroy(this.gameObject);
                    })
                ));
            }
            else
            {
                cardAni.SetInteger("cardAniType", 3);
                this.gameObject.RunAction(GAction.Sequence(
                    GAction.Spawn(
                        GAction.MoveTo(1f, Position.GetBatteryPositionUI(Position.GetRelativeSeat(seatId))),
                        GAction.ScaleTo(1f, 0.3f, 0.3f, 1)
                    ),
                    GAction.RemoveSelf()
                ));
            }
        }
    }
}
