/*
 * Shows the newer-gift lobby button when four things hold: the player has the newer first-charge
 * offer, has bought it, the gift period has not ended, and at least one of the first three
 * recharge gifts is unbought. The same check runs in Start and after each penny_charge_success.
 * hide_new_gift_btn hides the button and removes both listeners, and OnDestroy removes them as
 * well.
 */
using UnityEngine;

namespace Fish
{
    public class DockNewerGift : DockGameUIButton
    {
        public DockNewerGift() : base("ui_lobby", "btnCharge", Position.Top, 8, false) {
        }

        protected override void OnClick()
        {
            ShowNewerShop();
        }

        /// <summary>The newer shop's next window (NewerShopStateManager): the first charge until it
        /// is bought, then the gifts while one is unbought, then the shop.</summary>
        public static void ShowNewerShop()
        {
            // Each click builds a new state manager that starts at the first-charge state, so no
            // window state carries over between clicks.
            var sm = new NewerShopStateManager();
            sm.SetState(new NewerFirstChargeBuy());
            sm.ShowNextWindow();
        }

        void Start()
        {
            // Count >= 3 is checked before gifts 0 to 2 are indexed, so a shorter list never shows
            // the button. With buy counts 1, 1, 0 the button shows; with 1, 1, 1 it is left as it
            // is.
            if (ShopData.inst.isNewerFirstCharge && ShopData.inst.isBuyNewerFirstCharge && ShopData.inst.giftEndTime - Utils.GetTimeStamp() > 0 && ShopData.inst.newRechargeGiftInfos.Count >= 3)
            {
                if( ShopData.inst.newRechargeGiftInfos[0].buy_count < 1 || ShopData.inst.newRechargeGiftInfos[1].buy_count < 1  || ShopData.inst.newRechargeGiftInfos[2].buy_count < 1)
                {
                    Show();
                }
            }

            EventCenter.Listen("penny_charge_success", OnEvtChargeSuccess);
            EventCenter.Listen("hide_new_gift_btn", OnEvtHideLobbyBtn);
        }

        void OnEvtChargeSuccess(params object[] arr)
        {
            if (ShopData.inst.isNewerFirstCharge && ShopData.inst.isBuyNewerFirstCharge && ShopData.inst.giftEndTime - Utils.GetTimeStamp() > 0 && ShopData.inst.newRechargeGiftInfos.Count >= 3)
            {
                if (ShopData.inst.newRechargeGiftInfos[0].buy_count < 1 || ShopData.inst.newRechargeGiftInfos[1].buy_count < 1 || ShopData.inst.newRechargeGiftInfos[2].buy_count < 1)
                {
                    Show();
                }
            }
        }

        void OnEvtHideLobbyBtn(params object[] arr)
        {
            Hide();

            EventCenter.Ignore("penny_charge_success", OnEvtChargeSuccess);
            EventCenter.Ignore("hide_new_gift_btn", OnEvtHideLobbyBtn);
        }

        void OnDestroy()
        {
            EventCenter.Ignore("penny_charge_success", OnEvtChargeSuccess);
            EventCenter.Ignore("hide_new_gift_btn", OnEvtHideLobbyBtn);
        }
    }
}
