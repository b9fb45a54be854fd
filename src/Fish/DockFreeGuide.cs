namespace Fish
{
    /// <summary>
    /// A newbie room button shown once the free guide has unlocked its step; the step is named
    /// after the dock's class (e.g. "DockFreeAchievement").
    /// </summary>
    public class DockFreeGuide : Dock
    {
        public DockFreeGuide(string bundleName, string prefabName) : base(bundleName, prefabName, Position.RightNext, 8, false) { }

        void Start()
        {
            if (FreeGuideMgr.inst.IsUnlockGameModule(GetType().Name))
            {
                Show();
            }
        }

        void OnEnable()
        {
            EventCenter.Listen("evt_show_free_guide", OnEventShowFreeGuide);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_show_free_guide", OnEventShowFreeGuide);
        }

        void OnEventShowFreeGuide(object[] arr)
        {
            // arr[0] is the name of the guide step that was unlocked.
            if ((string)arr[0] == GetType().Name)
            {
                Show();
            }
        }
    }
}
