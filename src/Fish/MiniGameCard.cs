/*
 * Moves the player's mini-game card into place when start_mini_game names the local seat, then
 * starts the matching game. The card slides to the top-left corner and waits. OnAniEnd then raises
 * a game-specific event chosen by MiniGame.Inst.cardId and hides the mini-game button.
 */
using UnityEngine;

namespace Fish
{
    public class MiniGameCard : MonoBehaviour
    {
        
        public Animator cardAni;
        public GameObject root;
        public GameObject miniGame;

        void OnEnable()
        {
            EventCenter.Listen("start_mini_game", OnEventStartMiniGame);
        }

        void OnDisable()
        {
            EventCenter.Ignore("start_mini_game", OnEventStartMiniGame);
        }
        
        private void OnEventStartMiniGame(params object[] arr)
        {
            int seatId = (int) arr[0];
            int cardId = (int) arr[1];
            
            // Events for other seats are ignored.
            if (seatId != Game.seatId) return;
            Vector2 pos;
            // The card sits farther from the edge while the achievement panel is shown.
            if (Achievement.inst.isShowAchievement){
                pos = new Vector2(-Position.halfUIWidth + 130, Position.halfUIHeight - 180);
            }
            else{
                pos = new Vector2(-Position.halfUIWidth + 50, Position.halfUIHeight - 180);
            }
            
            root.RunAction(GAction.Sequence(
                GAction.MoveTo(0.5f, pos),
                GAction.DelayTime(1.5f),
                GAction.CallFunc(OnAniEnd)
            ));
            // Card ids other than 8101 and 8201 leave the animator state unchanged.
            if (cardId == 8101){
                cardAni.SetInteger("cardAniType", 4);
            }
            else{
                if (cardId == 8201){
                    cardAni.SetInteger("cardAniType", 5);
                }
            }
        }

        private void OnAniEnd()
        {
            if(MiniGame.Inst.cardId == 8101)
            {
                EventCenter.Trigger("start_mermain_game");
            }
            else if(MiniGame.Inst.cardId == 8201)
            {
                EventCenter.Trigger("start_open_chest");
            }
            EventCenter.Trigger("hide_mini_game_btn");
        }

        public void OnBtnCard()
        {
            NetSender.StartMiniGame();
            // The counter drops locally at once; MiniGameCardDrop raises it when a card reaches
            // this player.
            MiniGame.Inst.cardNum--;
        }

        public void SetCardAnimate(int aniType)
        {
            cardAni.SetInteger("cardAniType", aniType);
        }
    }
}
