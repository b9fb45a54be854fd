using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Newbie room button of the free season, shown once the free guide has unlocked its step
    /// "DockFreeSeason".
    /// </summary>
    public class DockFreeSeason : Dock
    {
        public DockFreeSeason() : base("ui_dock", "btnFreeSeason", Position.RightNext, 8, false) { }

        void Start()
        {
            if (FreeGuideMgr.inst.IsUnlockGameModule("DockFreeSeason"))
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
            if ((string)arr[0] == "DockFreeSeason")
            {
                Show();
            }
        }
    }
}
