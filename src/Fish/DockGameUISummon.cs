namespace Fish
{
    /// <summary>
    /// Summon skill button.
    /// </summary>
    public class DockGameUISummon : Dock
    {
        public DockGameUISummon() : base("ui_dock", "btnSummon", Position.Right, 3, true) { }
    }
}
