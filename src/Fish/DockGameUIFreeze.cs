namespace Fish
{
    /// <summary>
    /// Freeze skill button.
    /// </summary>
    public class DockGameUIFreeze : Dock
    {
        public DockGameUIFreeze() : base("ui_dock", "btnFreeze", Position.Right, 2, true) { }
    }
}
