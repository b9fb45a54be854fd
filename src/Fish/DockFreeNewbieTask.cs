namespace Fish
{
    /// <summary>
    /// Newbie room button of the newbie task, shown once the free guide has unlocked its step
    /// "DockFreeNewbieTask".
    /// </summary>
    public class DockFreeNewbieTask : DockFreeGuide
    {
        public DockFreeNewbieTask() : base("ui_dock", "btnFreeNewbieTask") { }
    }
}
