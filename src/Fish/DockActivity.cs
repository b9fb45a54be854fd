namespace Fish
{
    /// <summary>
    /// A lobby button shown while its activity is open; the activity list is checked again on
    /// each evt_new_activity_update.
    /// </summary>
    public class DockActivity : Dock
    {
        readonly string activity;

        public DockActivity(string prefabName, string activity) : base("ui_lobby", prefabName, Position.Left, 8, false)
        {
            this.activity = activity;
        }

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
            if (Hall.activities.Contains(activity))
                Show();
            else if (visible)
                Hide();
        }
    }
}
