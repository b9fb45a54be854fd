namespace Fish
{
    /// <summary>
    /// Lobby button of the first-charge offer: shown while the offer the server turned on (the
    /// newer one, or the penny offer) is not bought yet, hidden once the charge succeeds.
    /// </summary>
    public class DockCharge : DockGameUIButton
    {
        public DockCharge() : base("ui_shop", "charge_btn", Position.Top, 10, false)
        {
        }

        void Start()
        {
            if (OfferOpen())
            {
                Show();
            }
            EventCenter.Listen("penny_charge_success", OnEvtChargeSuccess);
        }

        void OnDestroy()
        {
            EventCenter.Ignore("penny_charge_success", OnEvtChargeSuccess);
        }

        /// <summary>The newer offer opens the newer shop's next window; the penny offer opens as
        /// the lobby's gold does.</summary>
        protected override void OnClick()
        {
            if (ShopData.inst.isNewerFirstCharge)
                DockNewerGift.ShowNewerShop();
            else
                Shop.ShowWindow("gift", true);
        }

        static bool OfferOpen()
        {
            if (ShopData.inst.isNewerFirstCharge)
            {
                return !ShopData.inst.isBuyNewerFirstCharge;
            }
            return ShopData.inst.pennyType > 0 && Store.inst.isPenny == 0;
        }

        void OnEvtChargeSuccess(params object[] arr)
        {
            if (!OfferOpen())
            {
                Hide();
            }
        }
    }
}
