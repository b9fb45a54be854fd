using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Newbie room button of the free achievement, shown once the free guide has unlocked its step
    /// "DockFreeAchievement".
    /// </summary>
    public class DockFreeAchievement : Dock
    {
        public DockFreeAchievement() : base("ui_dock", "btnFreeAchievement", Position.RightNext, 8, false) { }

        void Start()
        {
            if (FreeGuideMgr.inst.IsUnlockGameModule("DockFreeAchievement"))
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
            if ((string)arr[0] == "DockFreeAchievement")
            {
                Show();
            }
        }
    }
}
