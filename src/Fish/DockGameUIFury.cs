namespace Fish
{
    /// <summary>
    /// Fury (storm) skill button.
    /// </summary>
    public class DockGameUIFury : Dock
    {
        public DockGameUIFury() : base("ui_dock", "btnFury", Position.Right, 1, true) { }
    }
}
