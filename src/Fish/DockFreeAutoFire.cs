namespace Fish
{
    /// <summary>
    /// Newbie room button of the free auto-fire, shown once the free guide has unlocked its step
    /// "DockFreeAutoFire".
    /// </summary>
    public class DockFreeAutoFire : DockFreeGuide
    {
        public DockFreeAutoFire() : base("ui_dock", "btnFreeAutoFire") { }
    }
}
