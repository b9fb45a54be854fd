namespace Fish
{
    /// <summary>
    /// Newbie room button of the free season, shown once the free guide has unlocked its step
    /// "DockFreeSeason".
    /// </summary>
    public class DockFreeSeason : DockFreeGuide
    {
        public DockFreeSeason() : base("ui_dock", "btnFreeSeason") { }
    }
}
