namespace Fish
{
    /// <summary>
    /// The first-charge (penny) offer window of the older shop (ui_shop/charge). Buying orders
    /// the penny product, paid as the catalogue sells it (vouchers or real money); the window
    /// closes when the charge succeeds. When opened from the shop, closing it goes on to that shop tab.
    /// </summary>
    public class FirstCharge : WindowBase
    {
        public bool isShowShop;
        public string shopType;

        void OnEnable()
        {
            EventCenter.Listen("penny_charge_success", OnEvtChargeSuccess);
        }

        void OnDisable()
        {
            EventCenter.Ignore("penny_charge_success", OnEvtChargeSuccess);
        }

        public void SetShopInfo(bool isShow, string type)
        {
            isShowShop = isShow;
            shopType = type;
        }

        /// <summary>The penny product comes from the catalogue; none listed, nothing is ordered.</summary>
        public void OnBtnBuy()
        {
            if (ShopData.inst.penneyList.Count == 0)
            {
                MessageTip.Inst.Show(Config.Str("string_daojubucunzai"), 2);
                return;
            }
            NetSender.OrderTransaction(ShopData.inst.penneyList[0].productId);
        }

        public void OnBtnClose()
        {
            if (isShowShop)
            {
                Shop.ShowWindow(shopType, false);
            }
            Destroy(gameObject);
        }

        void OnEvtChargeSuccess(params object[] arr)
        {
            Destroy(gameObject);
        }
    }
}
