using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Growth gift button: asks for the gift info and shows while packages are left.
    /// </summary>
    public class DockGrowthGift : Dock
    {
        public DockGrowthGift() : base("ui_lobby", "btnGrowthGift", Position.Left, 8, false) { }

        void Start()
        {
            EventCenter.Listen("growth_gift_info", OnEvtGrowthGiftInfo);
            NetSender.SendFishMsg("growth_gift", "info");
        }

        void OnDestroy()
        {
            EventCenter.Ignore("growth_gift_info", OnEvtGrowthGiftInfo);
        }

        void OnEvtGrowthGiftInfo(object[] arr)
        {
            if (!GrowthGiftData.inst.finished)
                Show();
            else if (visible)
                Hide();
        }
    }
}
