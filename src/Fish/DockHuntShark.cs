using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Hunt-the-shark (CNY) button, shown while the "gan_nian_shou" activity is open.
    /// </summary>
    public class DockHuntShark : Dock
    {
        public DockHuntShark() : base("ui_lobby", "btnHuntShark", Position.Left, 8, false) { }

        void Start()
        {
            Refresh();
            EventCenter.Listen("evt_new_activity_update", Refresh);
        }

        void OnDestroy()
        {
            EventCenter.Ignore("evt_new_activity_update", Refresh);
        }

        void Refresh(params object[] arr)
        {
            if (Hall.activities.Contains("gan_nian_shou"))
                Show();
            else if (visible)
                Hide();
        }
    }
}
