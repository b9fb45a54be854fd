namespace Fish
{
    /// <summary>
    /// Auto fire button (AutoFire); only at regular tables.
    /// </summary>
    public class DockGameUIAuto : Dock
    {
        public DockGameUIAuto() : base("ui_dock", "btnAuto", Position.Right, 4, true) { }
    }
}
