using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Achievement button in the lobby, shown once the achievement system is on.
    /// </summary>
    public class DockLobbyAchievement : Dock
    {
        public DockLobbyAchievement() : base("ui_lobby", "btnAchievement", Position.Bottom, 7, false) { }

        void Start()
        {
            if (Achievement.inst.isShowAchievement)
                Show();
            EventCenter.Listen("show_achievement_open", OnEvtAchievementOpen);
        }

        void OnDestroy()
        {
            EventCenter.Ignore("show_achievement_open", OnEvtAchievementOpen);
        }

        void OnEvtAchievementOpen(object[] arr)
        {
            Show();
        }
    }
}
