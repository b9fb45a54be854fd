/*
 * Popup that offers the privilege gift described by a MsgWeaponPrivilege. SetData copies the
 * countdown, price, product id and item slots, and OnTick counts its own copy down once per
 * second. OnBtnBuy takes one of two purchase paths depending on the player's conch balance. The
 * "weapon_gift_buy" event confirms the purchase and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class WeaponPromotion : WindowBase
    {
        public Text value;
        public Text time;

        public Image[] icons;
        public Text[] counts;
        public ActivityTipsPointer[] pointer;

        public Text price;

        int seconds;
        int nPrice;

        string prodId = "";

        void Start()
        {
            EventCenter.Listen("weapon_gift_buy", OnEvtWeaponGiftBuy);
        }

        void OnDestroy()
        {
            EventCenter.Ignore("weapon_gift_buy", OnEvtWeaponGiftBuy);
        }

        public void SetData(MsgWeaponPrivilege msg)
        {
            if (msg.countdown > 0)
            {
                // The countdown is copied into seconds, so ticking here does not change
                // msg.countdown, which WeaponPrivilege's timer decrements.
                seconds = msg.countdown;
                time.text = string.Format(Config.Str("stringXhoulibaociaoshi"), Utils.FormatCountdown(seconds));
                CancelInvoke("OnTick");
                InvokeRepeating("OnTick", 1.0f, 1.0f);
            }

            nPrice = msg.price;
            prodId = msg.prodId;
            value.text = msg.value + "";
            price.text = msg.price + "";
            // Fills at most as many slots as there are both icons and items. counts and pointer
            // are indexed alongside icons.
            for (int i = 0; i < icons.Length && i < msg.items.Count; ++i)
            {
                MsgWeaponPrivilege.Item item = msg.items[i];
                icons[i].sprite = Asset.LoadSprite("atlas_icon", item.itemIcon);
                counts[i].text = Utils.AbbrWan(item.itemCount);
                pointer[i].title = item.itemTitle;
                pointer[i].desc = item.itemDesc;
            }
        }

        public void OnBtnBuy()
        {
            // When conch is below the price, the purchase goes through StoreEx. Otherwise a
            // confirmation box calls NetSender.OrderTransaction with prodId.
            if (HandlerPlayerProperty.inst.conch < nPrice)
            {
                StoreEx.inst.Buy(prodId, "", "特权礼包", nPrice);
            }
            else
            {
                MessageBox.Inst.Show(delegate { DoOrderTransaction(prodId); }, null,
                    string.Format(Config.Str("string_goumaitequanlibao"), nPrice));
            }
        }

        void OnEvtWeaponGiftBuy(params object[] arr)
        {
            MessageBox.Inst.Show(Config.Str("string_libaogoumaichenggong"));
            CloseWindow();
        }

        void OnTick()
        {
            if (seconds > 0)
            {
                // Shows the current seconds and then decrements them. At 0 the timer stops and the
                // text is cleared.
                time.text = string.Format(Config.Str("stringXhoulibaociaoshi"), Utils.FormatCountdown(seconds--));
            }
            else
            {
                CancelInvoke("OnTick");
                time.text = "";
            }
        }

        void DoOrderTransaction(string prodId)
        {
            NetSender.OrderTransaction(prodId);
        }
    }
}
