using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Game overlay for the mini-games: cards dropped by fish, the logo over a seat that is
    /// playing, and the game window the local player's card opens.
    /// </summary>
    public class MiniGameView : MonoBehaviour
    {
        void OnEnable()
        {
            EventCenter.Listen("drop_mini_card", OnEventDropCard);
            EventCenter.Listen("start_mini_game", OnEventStartMiniGame);
            EventCenter.Listen("start_mermain_game", OnEventStartMermaid);
            EventCenter.Listen("start_open_chest", OnEventStartChest);
        }

        void OnDisable()
        {
            EventCenter.Ignore("drop_mini_card", OnEventDropCard);
            EventCenter.Ignore("start_mini_game", OnEventStartMiniGame);
            EventCenter.Ignore("start_mermain_game", OnEventStartMermaid);
            EventCenter.Ignore("start_open_chest", OnEventStartChest);
        }

        /// <summary>
        /// Payload: seat, fish position (UI), fish id, recovery flag.
        /// </summary>
        void OnEventDropCard(object[] arr)
        {
            int seatId = (int)arr[0];
            Vector2 fishPos = (Vector2)arr[1];
            var drop = Asset.LoadPrefab<MiniGameCardDrop>(transform, "ui_mini_game", "card_drop", true);
            if (drop != null)
                drop.ShowCardDrop(fishPos, seatId);
        }

        /// <summary>
        /// Other seats get the playing logo; the local player's card plays its own start.
        /// </summary>
        void OnEventStartMiniGame(object[] arr)
        {
            int seatId = System.Convert.ToInt32(arr[0]);
            if (seatId == Game.seatId)
                return;
            var logo = Asset.LoadPrefab<MiniGameLogo>(transform, "ui_mini_game", "mini_game_logo", true);
            if (logo != null)
                logo.seatId = seatId;
        }

        void OnEventStartMermaid(object[] arr)
        {
            UIPopup.Load("ui_mini_game", "mermaid_game", true);
        }

        void OnEventStartChest(object[] arr)
        {
            UIPopup.Load("ui_mini_game", "open_chest", true);
        }
    }
}
