using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Newbie room button of the newbie task, shown once the free guide has unlocked its step
    /// "DockFreeNewbieTask".
    /// </summary>
    public class DockFreeNewbieTask : Dock
    {
        public DockFreeNewbieTask() : base("ui_dock", "btnFreeNewbieTask", Position.RightNext, 8, false) { }

        void Start()
        {
            if (FreeGuideMgr.inst.IsUnlockGameModule("DockFreeNewbieTask"))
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
            if ((string)arr[0] == "DockFreeNewbieTask")
            {
                Show();
            }
        }
    }
}
