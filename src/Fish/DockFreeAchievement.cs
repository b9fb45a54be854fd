namespace Fish
{
    /// <summary>
    /// Newbie room button of the free achievement, shown once the free guide has unlocked its step
    /// "DockFreeAchievement".
    /// </summary>
    public class DockFreeAchievement : DockFreeGuide
    {
        public DockFreeAchievement() : base("ui_dock", "btnFreeAchievement") { }
    }
}
