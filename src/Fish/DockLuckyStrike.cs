using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Lucky strike (2nd-anniversary lottery) button, shown while the "second_anniversary_lottery" activity is open.
    /// </summary>
    public class DockLuckyStrike : Dock
    {
        public DockLuckyStrike() : base("ui_lobby", "btnLuckyStrike", Position.Left, 8, false) { }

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
            if (Hall.activities.Contains("second_anniversary_lottery"))
                Show();
            else if (visible)
                Hide();
        }
    }
}
