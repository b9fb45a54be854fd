using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Magic-box button (MagicBoxButton), shown while the "magicbox" activity is open.
    /// </summary>
    public class DockMagicBox : Dock
    {
        public DockMagicBox() : base("ui_lobby", "btnMagicBox", Position.Left, 8, false) { }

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
            if (Hall.activities.Contains("magicbox"))
                Show();
            else if (visible)
                Hide();
        }
    }
}
