/*
 * Shows or hides the mini-game dock button by card count. Each of the three mini-game data events
 * rechecks MiniGame.Inst.cardNum. "hide_mini_game_btn" hides the button outright, and it stays
 * hidden until the next refresh event finds cards.
 */
namespace Fish
{
    /// <summary>
    /// Mini-game card button (MiniGameCard): shown while the player holds a card, hidden while a
    /// card's game is being played.
    /// </summary>
    public class DockGameUIMiniGame : Dock
    {
        public DockGameUIMiniGame() : base("ui_dock", "btnMiniGame", Position.Left, 2, false) { }

        void Start()
        {
            Refresh();
        }

        void OnEnable()
        {
            EventCenter.Listen("get_mini_game_data", OnEventRefresh);
            EventCenter.Listen("mini_game_refresh", OnEventRefresh);
            EventCenter.Listen("mini_game_end", OnEventRefresh);
            EventCenter.Listen("hide_mini_game_btn", OnEventHide);
        }

        void OnDisable()
        {
            EventCenter.Ignore("get_mini_game_data", OnEventRefresh);
            EventCenter.Ignore("mini_game_refresh", OnEventRefresh);
            EventCenter.Ignore("mini_game_end", OnEventRefresh);
            EventCenter.Ignore("hide_mini_game_btn", OnEventHide);
        }

        void OnEventRefresh(object[] arr)
        {
            Refresh();
        }

        void OnEventHide(object[] arr)
        {
            if (visible)
                Hide();
        }

        void Refresh()
        {
            // A count of zero or below hides the button, and Hide is called only while the button
            // is visible.
            if (MiniGame.Inst.cardNum > 0)
                Show();
            else if (visible)
                Hide();
        }
    }
}
