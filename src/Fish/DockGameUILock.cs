namespace Fish
{
    /// <summary>
    /// Lock skill button.
    /// </summary>
    public class DockGameUILock : Dock
    {
        public DockGameUILock() : base("ui_dock", "btnLock", Position.Right, 0, true) { }
    }
}
