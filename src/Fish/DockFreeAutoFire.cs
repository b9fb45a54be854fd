using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Newbie room button of the free auto-fire, shown once the free guide has unlocked its step
    /// "DockFreeAutoFire".
    /// </summary>
    public class DockFreeAutoFire : Dock
    {
        public DockFreeAutoFire() : base("ui_dock", "btnFreeAutoFire", Position.RightNext, 8, false) { }

        void Start()
        {
            if (FreeGuideMgr.inst.IsUnlockGameModule("DockFreeAutoFire"))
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
            if ((string)arr[0] == "DockFreeAutoFire")
            {
                Show();
            }
        }
    }
}
