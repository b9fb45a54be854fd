namespace Fish
{
    /// <summary>
    /// Achievement button of regular tables, shown while the achievement system is open.
    /// </summary>
    public class DockGameUIAchievement : Dock
    {
        public DockGameUIAchievement() : base("ui_dock", "btnAchievement", Position.LeftNext, 1, false) { }

        void Start()
        {
            if (Achievement.inst.isShowAchievement)
                Show();
            EventCenter.Listen("show_achievement_open", OnEventOpen);
        }

        void OnDestroy()
        {
            EventCenter.Ignore("show_achievement_open", OnEventOpen);
        }

        void OnEventOpen(object[] arr)
        {
            Show();
        }
    }
}
