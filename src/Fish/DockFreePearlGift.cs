using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Newbie room button of the free pearl gift (PearlGiftBtn), shown once the free guide has
    /// unlocked its step "DockFreePearlGift".
    /// </summary>
    public class DockFreePearlGift : Dock
    {
        public DockFreePearlGift() : base("ui_lobby", "btnPearlGift", Position.RightNext, 8, false) { }

        void Start()
        {
            if (FreeGuideMgr.inst.IsUnlockGameModule("DockFreePearlGift"))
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
            if ((string)arr[0] == "DockFreePearlGift")
            {
                Show();
            }
        }
    }
}
