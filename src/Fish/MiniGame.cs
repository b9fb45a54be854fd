namespace Fish
{
    /// <summary>
    /// The local player's mini-game cards: how many are held and which game the started card
    /// opens (8101 the mermaid coin game, 8201 the treasure chest).
    /// </summary>
    public class MiniGame
    {
        public static MiniGame Inst = new MiniGame();

        public int cardId;
        public int cardNum;

        public void SetMiniGameInfo(MsgMiniGameInfo msg)
        {
            // The server's count replaces the one the drops and starts kept; the card button
            // follows it.
            cardNum = msg.cardNum;
            EventCenter.Trigger("mini_game_refresh");
        }

        public void MiniGameStart(MsgMiniGameStart msg)
        {
            if (msg.seatId == Game.seatId)
                cardId = msg.cardId;
        }
    }
}
