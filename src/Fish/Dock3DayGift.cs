/*
 * Lobby button for the three-day gift, shown or hidden by ThreeDayGiftModel.inst.canShow at start
 * and each time the refresh event fires.
 */
using UnityEngine;

namespace Fish
{
    public class Dock3DayGift : Dock
    {
        public Dock3DayGift() : base("ui_lobby", "3day_gift_btn", Position.Left, 0, false)
        {
        }
        void Start()
        {
            // Subscribed from Start to OnDestroy rather than on enable and disable, so updates
            // still arrive while the object is inactive.
            EventCenter.Listen(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI, OnShow3DayBtn);
            if (ThreeDayGiftModel.inst.canShow)
            {
                this.Show();
            }
        }

        private void OnDestroy()
        {
            EventCenter.Ignore(ThreeDayGiftConst.EVT_REFRESH_THREE_DAY_UI, OnShow3DayBtn);
        }

        private void OnShow3DayBtn(object[] arr)
        {
            if (ThreeDayGiftModel.inst.canShow)
            {
                this.Show();
            }
            else
            {
                this.Hide();
            }
        }
    }
}
