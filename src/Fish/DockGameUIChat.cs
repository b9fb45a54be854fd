namespace Fish
{
    /// <summary>
    /// Room chat and emoji button; DockManagerGame adds it only when chat is on for the player.
    /// </summary>
    public class DockGameUIChat : Dock
    {
        public DockGameUIChat() : base("ui_dock", "btnChat", Position.Left, 0, true) { }
    }
}
