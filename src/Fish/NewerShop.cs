/*
 * Builds the shop window's content for the chosen tab: item tabs fill the scroll view with one
 * item per ShopData entry, while the three gift tabs load a single gift prefab under anchor
 * instead. OnBtnTab is the route for every tab change, whether it comes from buttons, from
 * ShowWindow or from the shop_change_tab event. It rebuilds content through InitScrollView, then
 * swaps sprites so the new tab looks selected and the previous one deselected. A purchase success
 * event rebuilds the tab held in the static shopType, and the VIP progress block is redrawn on
 * every rebuild. While enabled, a once-per-second invoke counts seconds into the static shopTick.
 */
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class NewerShop : WindowBase
    {
        /// <summary>
        /// Values 1 to 6 double as the tab indices passed to OnBtnTab and the cases it switches on,
        /// so renumbering them breaks the tab mapping; None (0) matches no case and builds nothing.
        /// </summary>
        public enum ShopType
        {
            None = 0,
            DayGift = 1,
            WeekGift = 2,
            MonthGift = 3,
            Chip = 4,
            Diamond = 5,
            Conch = 6
        }

        public ScrollRect scrollRect;

        public Button btnGold;
        public Button btnDiamond;
        public Button btnCoupon;
        public Button btnDayGift;
        public Button btnWeekGift;
        public Button btnMonthGift;
        public Image textGold;
        public Image textDiamond;
        public Image textCoupon;
        public Image textDayGift;
        public Image textWeekGift;
        public Image textMonthGift;
        /// <summary>
        /// preIndex is the tab shown before the latest switch and curIndex the current one; both
        /// start at 0, so the first ChangeTabImg call restyles no tab.
        /// </summary>
        private int preIndex = 0;
        private int curIndex = 0;

        public Slider slideVip;
        public Text textCurVip;
        public Text textNextVip;
        public Text textMoreCharge;
        public Text textVip;
        public TextMeshProUGUI textHigh;
        public GameObject vipInfo;
        public Text vipPro;
        public NewerGift gift;
        /// <summary>
        /// Static, so the last built tab outlives this window and is what OnEvtBuySuccess rebuilds.
        /// </summary>
        public static ShopType shopType = ShopType.None;
        /// <summary>
        /// Seconds counted while a shop window is enabled; reset to 0 on both enable and disable.
        /// </summary>
        public static long shopTick = 0;

        private void OnEnable()
        {
            shopTick = 0;
            // The string must match the ShopTick method name; a rename would stop the counter
            // without a compile error.
            InvokeRepeating("ShopTick", 1, 1);
            // Each Listen here has a matching Ignore in OnDisable with the same handler, so a
            // disabled or destroyed window receives no events.
            EventCenter.Listen("shop_charge_success", OnEvtBuySuccess);
            EventCenter.Listen("shop_change_close", OnEventShopClose);
            EventCenter.Listen("shop_change_tab", OnEvtChangeTab);
        }

        private void OnDisable()
        {
            shopTick = 0;
            CancelInvoke("ShopTick");
            EventCenter.Ignore("shop_charge_success", OnEvtBuySuccess);
            EventCenter.Ignore("shop_change_close", OnEventShopClose);
            EventCenter.Ignore("shop_change_tab", OnEvtChangeTab);
        }

        /// <summary>
        /// After a purchase, drops the gift panel and rebuilds the tab stored in shopType, so the
        /// list and VIP block are redrawn from current ShopData and Me values.
        /// </summary>
        private void OnEvtBuySuccess(params object[] arr)
        {
            if (gift != null)
            {
                Destroy(gift.gameObject);
                gift = null;
            }

            InitScrollView(shopType);
        }

        private void OnEventShopClose(params object[] arr)
        {
            // Fired before the window is destroyed so listeners can refresh as the shop closes.
            EventCenter.Trigger("MAGIC_UI_REFRESH");
            Destroy(gameObject);
        }

        private void InitScrollView(ShopType type)
        {
            shopType = type;
            // Children are removed from the last index down so removing one never shifts the
            // indices still to visit; DestroyImmediate drops childCount at once, so old items are
            // gone before new ones are added in the same call.
            for (int i = scrollRect.content.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(scrollRect.content.GetChild(i).gameObject);
            }

            if (gift != null)
            {
                Destroy(gift.gameObject);
                gift = null;
            }

            // Item tabs add one newer_shop_item per list entry, and an empty list leaves the view
            // empty; gift tabs load one newer_shop_gift and call the init for its period, skipping
            // it if the load returns null.
            switch (type)
            {
                case ShopType.Chip:
                    for (int i = 0; i < ShopData.inst.chipList.Count; i++)
                    {
                        Asset.LoadPrefab<NewerShopItem>(scrollRect.content.transform, "ui_shop_newer", "newer_shop_item").SetChipItemData(ShopData.inst.chipList[i]);
                    }
                    break;
                case ShopType.Diamond:
                    for (int i = 0; i < ShopData.inst.diamondList.Count; i++)
                    {
                        Asset.LoadPrefab<NewerShopItem>(scrollRect.content.transform, "ui_shop_newer", "newer_shop_item").SetDiamondItemData(ShopData.inst.diamondList[i]);
                    }
                    break;
                case ShopType.Conch:
                    for (int i = 0; i < ShopData.inst.conchList.Count; i++)
                    {
                        Asset.LoadPrefab<NewerShopItem>(scrollRect.content.transform, "ui_shop_newer", "newer_shop_item").SetConchItemData(ShopData.inst.conchList[i]);
                    }
                    break;
                case ShopType.DayGift:
                    gift = Asset.LoadPrefab<NewerGift>(anchor.transform, "ui_shop_newer", "newer_shop_gift");
                    if (gift != null)
                    {
                        gift.InitDailyGift();
                    }
                    break;
                case ShopType.WeekGift:
                    gift = Asset.LoadPrefab<NewerGift>(anchor.transform, "ui_shop_newer", "newer_shop_gift");
                    if (gift != null)
                    {
                        gift.InitWeeklyGift();
                    }
                    break;
                case ShopType.MonthGift:
                    gift = Asset.LoadPrefab<NewerGift>(anchor.transform, "ui_shop_newer", "newer_shop_gift");
                    if (gift != null)
                    {
                        gift.InitMonthGift();
                    }
                    break;
                default:
                    break;
            }

            // Level 9 shows only textHigh and hides the progress block; any other level shows
            // progress toward the next level.
            if (Me.vipLevel == 9)
            {
                textHigh.gameObject.SetActive(true);
                vipInfo.gameObject.SetActive(false);
            }
            else
            {
                textHigh.gameObject.SetActive(false);
                vipInfo.gameObject.SetActive(true);
                textCurVip.text = "VIP" + Me.vipLevel;
                textNextVip.text = "VIP" + (Me.vipLevel + 1);
                // Experience values are shown divided by 10 with integer division; e.g. vipExp 250
                // and vipExpNext 1000 give 25/100, a slider value of 0.25 and 75 in
                // textMoreCharge.
                vipPro.text = Me.vipExp / 10 + "/" + Me.vipExpNext / 10;
                slideVip.value = Me.vipExp * 1f / Me.vipExpNext;
                textMoreCharge.text = ((Me.vipExpNext - Me.vipExp) / 10).ToString();
                textVip.text = "VIP" + (Me.vipLevel + 1);
                textMoreCharge.transform.localPosition = new Vector3(-266.7f, -205.8f, 0f);
                textVip.transform.localPosition = new Vector3(-96.1f, -206.9f, 0f);
            }
        }

        /// <summary>
        /// A click on the tab already shown is ignored, so nothing is rebuilt. Otherwise content is
        /// rebuilt, the new tab gets the blue_common button and white text, and ChangeTabImg gives
        /// the previous tab the blue_press button and blue text. Example: ShowWindow(None) calls
        /// OnBtnTab(0) on a fresh window where curIndex is 0, so it returns early and builds
        /// nothing.
        /// </summary>
        public void OnBtnTab(int btnIdx)
        {
            if (curIndex == btnIdx)
            {
                return;
            }

            curIndex = btnIdx;

            // The index is cast directly to ShopType, relying on the enum values above.
            InitScrollView((ShopType)btnIdx);
            switch (btnIdx)
            {
                case 1:
                    btnDayGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                    textDayGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_white_day");
                    textDayGift.SetNativeSize();
                    break;
                case 2:
                    btnWeekGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                    textWeekGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_white_week");
                    textWeekGift.SetNativeSize();
                    break;
                case 3:
                    btnMonthGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                    textMonthGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_white_mont");
                    textMonthGift.SetNativeSize();
                    break;
                case 4:
                    btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                    textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_coin");
                    textGold.SetNativeSize();
                    break;
                case 5:
                    btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                    textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_diamond");
                    textDiamond.SetNativeSize();
                    break;
                case 6:
                    btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
                    textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_counting");
                    textCoupon.SetNativeSize();
                    break;
                default:
                    break;
            }

            // Must run after curIndex is updated, since it restyles preIndex and then copies
            // curIndex into it.
            ChangeTabImg();
        }


        /// <summary>
        /// Closes the shop before opening the VIP popup.
        /// </summary>
        public void OnBtnVip()
        {
            Destroy(gameObject);
            UIPopup.Load("ui_lobby", "vip", false);
        }

        /// <summary>
        /// Only preIndex is restyled; an index of 0 or outside 1 to 6 matches no case, but preIndex
        /// still advances.
        /// </summary>
        private void ChangeTabImg()
        {
            switch (preIndex)
            {
                case 1:
                    btnDayGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                    textDayGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_blue_day");
                    textDayGift.SetNativeSize();
                    break;
                case 2:
                    btnWeekGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                    textWeekGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_blue_week");
                    textWeekGift.SetNativeSize();
                    break;
                case 3:
                    btnMonthGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                    textMonthGift.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_blue_month");
                    textMonthGift.SetNativeSize();
                    break;
                case 4:
                    btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                    textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_coin");
                    textGold.SetNativeSize();
                    break;
                case 5:
                    btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                    textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_diamond");
                    textDiamond.SetNativeSize();
                    break;
                case 6:
                    btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
                    textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_counting");
                    textCoupon.SetNativeSize();
                    break;
            }

            preIndex = curIndex;
        }

        /// <summary>
        /// Requests fresh shop data, then opens the charge popup when isShowPenny is true and
        /// isBuyNewerFirstCharge is false; otherwise loads this window and selects the requested
        /// tab. Passing false for isShowPenny skips that check entirely.
        /// </summary>
        public static void ShowWindow(ShopType type, bool isShowPenny = true)
        {
            NetSender.SendNewShopData();
            if (isShowPenny == true && ShopData.inst.isBuyNewerFirstCharge == false)
            {
                UIPopup.Load("ui_shop_newer", "charge", false);
            }
            else
            {
                NewerShop window = UIPopup.Load<NewerShop>("ui_shop_newer", "newer_gift", false);
                // Load can return null, in which case no tab is selected.
                if (window != null)
                {
                    window.OnBtnTab((int)type);
                }
            }
        }

        private void OnEvtChangeTab(params object[] arr)
        {
            // arr[0] must be a string; unknown names fall to default and leave the tab unchanged,
            // and gift opens the daily gift tab.
            string type = (string)arr[0];
            switch (type)
            {
                case "chip":
                    OnBtnTab(4);
                    break;
                case "diamond":
                    OnBtnTab(5);
                    break;
                case "conch":
                    OnBtnTab(6);
                    break;
                case "gift":
                    OnBtnTab(1);
                    break;
                default:
                    break;
            }
        }

        private void ShopTick()
        {
            shopTick++;
        }
    }
}
