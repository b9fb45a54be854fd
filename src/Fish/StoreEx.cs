namespace Fish
{
    /// <summary>
    /// Real-money fallback when the player's vouchers do not cover a voucher price: after the
    /// player agrees, a voucher pack that covers the price is ordered (paid through the SDK), and
    /// once it is delivered the wanted product is ordered with the vouchers. Only a verified
    /// player may pay real money.
    /// </summary>
    public class StoreEx
    {
        public static StoreEx inst = new StoreEx();

        string pendingProdId;
        string pendingVoucherId;

        StoreEx()
        {
            EventCenter.Listen("buy_cancel_ret", OnBuyCancel);
        }

        public void Buy(string prodId, string name, int price)
        {
            Buy(prodId, "", name, price);
        }

        /// <summary>
        /// prefix and name make the product's text in the prompt (as in the vouchers exchange
        /// prompt); price is in vouchers.
        /// </summary>
        public void Buy(string prodId, string prefix, string name, int price)
        {
            if (!Certificate.inst.isCertification)
            {
                EventCenter.Trigger("certification_tip", 2);
                return;
            }
            string voucherId = ShopData.inst.GetConponId(price);
            if (voucherId == null)
            {
                MessageBox.Inst.Show(Config.Str("string_dianquanbuzu"));
                return;
            }
            string voucherName = ShopData.inst.GetProduct(voucherId).name;
            string text = string.Format(Config.Str("string_dianquanbuzuchongzhichenggonghouzhijiegoumai"), price, voucherName, prefix + name);
            MessageBox.Inst.Show(delegate
            {
                pendingProdId = prodId;
                pendingVoucherId = voucherId;
                NetSender.OrderTransaction(voucherId);
            }, null, text);
        }

        /// <summary>A delivered product: the voucher pack bought for a pending product orders it.</summary>
        public void OnDelivery(string prodId)
        {
            if (pendingProdId == null || prodId != pendingVoucherId)
                return;
            string wanted = pendingProdId;
            pendingProdId = null;
            pendingVoucherId = null;
            NetSender.OrderTransaction(wanted);
        }

        void OnBuyCancel(object[] arr)
        {
            pendingProdId = null;
            pendingVoucherId = null;
        }
    }
}
