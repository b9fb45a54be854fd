namespace Fish
{
    /// <summary>
    /// Game menu button (settings, leave); the menu it opens raises show/hide_game_ui_menu.
    /// </summary>
    public class DockGameUIMenu : Dock
    {
        public DockGameUIMenu() : base("ui_dock", "btnMenu", Position.LeftEdge, 0, true) { }
    }
}
