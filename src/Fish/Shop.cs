/*
 * A Unity shop window with four tabs: chip, diamond, conch and gift. The static entry points first
 * request fresh shop data, then CheckShopVersion uses the cached ShopData and Store flags to
 * choose one of three windows: a first-charge popup, the NewerShop window on a mapped tab, or this
 * window with a tab handler called. Each tab handler rebuilds the list through InitScrollView,
 * switches the tab label and button sprites, and sets the lucky wheel widgets. shopType remembers
 * the current tab so that a charge-success event can rebuild the same list. The static
 * isNeedScrollGift flag carries a scroll request from the static entry point to the next gift
 * build.
 */
using DG.Tweening;
using MotionFramework.Resource;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

namespace Fish {
    public class Shop : WindowBase {
        /// <summary>
        /// InitScrollView empties and refills this content on every rebuild; the gift tab is the
        /// exception, because its view goes under anchor and not into this content.
        /// </summary>
        public ScrollRect scrollRect;
        public Button btnGold;
        public Button btnDiamond;
        public Button btnCoupon;
        public Button btnGift;

        /// <summary>
        /// Each tab handler gives the selected tab's label a "white" sprite and the other three
        /// labels "blue" sprites, then calls SetNativeSize because the sprites may differ in size.
        /// </summary>
        public Image textGold;
        public Image textDiamond;
        public Image textCoupon;
        public Image textGift;

        /// <summary>
        /// The VIP widgets are filled at the end of every InitScrollView call, whichever tab is
        /// built.
        /// </summary>
        public Slider slideVip;
        public Text textCurVip;
        public Text textNextVip;
        public Text textMoreCharge;
        public Text textVip;
        public TextMeshProUGUI textHigh;
        public GameObject vipInfo;
        public Text vipPro;
        
        /// <summary>
        /// The gift tab holds one live instance here; every other tab handler and each charge
        /// success destroy it and null it out, so that rebuilding the gift tab never stacks a
        /// second copy.
        /// </summary>
        public ShopGift gift;
        /// <summary>
        /// It is static because ShowWindowWithScrollGift sets it before any Shop instance exists.
        /// The next gift-tab build reads it and then resets it to false, so a request applies only
        /// once.
        /// </summary>
        private static bool isNeedScrollGift = false;
        /// <summary>
        /// It starts as "chip", so on a fresh window OnBtnGift's same-tab check does not block the
        /// first switch to gift.
        /// </summary>
        private string shopType = "chip";
        
        public GameObject hw_node;
        public GameObject fish_node;

        public GameObject luckyWheelBtnIcon;
        public GameObject luckyWheelInfo;
        public GameObject luckyWheelWheel;

        /// <summary>
        /// The gift tab button is shown whenever packages is non-null, including when the list is
        /// empty.
        /// </summary>
        private void OnEnable() {
            if (ShopGiftData.inst.packages != null)
            {
                this.btnGift.gameObject.SetActive(true);
            }
            else
            {
                this.btnGift.gameObject.SetActive(false);
            }
            EventCenter.Listen("shop_charge_success", OnEvtBuySuccess);
            EventCenter.Listen("shop_change_tab", OnEvtChangeTab);
            EventCenter.Listen("shop_change_close", OnEventShopClose);
            
            // When activityStep equals 1, the lucky wheel start popup opens and the shop destroys
            // itself straight away, so no tab stays visible.
            if (ActivityLuckyWheelModel.activityStep == 1)
            {
                UIPopup.Load("ui_lucky_wheel", "lucky_wheel_start");
                OnBtnClose();
            }
            
        }

        /// <summary>
        /// The event names must match those in OnEnable. Otherwise the destroyed window stays
        /// subscribed and its handlers run on missing UI.
        /// </summary>
        private void OnDisable() {
            EventCenter.Ignore("shop_charge_success", OnEvtBuySuccess);
            EventCenter.Ignore("shop_change_tab", OnEvtChangeTab);
            EventCenter.Ignore("shop_change_close", OnEventShopClose);
        }

        /// <summary>
        /// The gift instance is destroyed first because the gift branch of InitScrollView loads
        /// under anchor, outside the content that gets cleared. Skipping this step would leave the
        /// old gift view next to the new one.
        /// </summary>
        private void OnEvtBuySuccess(params object[] arr) {
            // 刷新商店
            if (gift != null) {
                Destroy(gift.gameObject);
                gift = null;
            }
            InitScrollView(this.shopType);
        }
        
        /// <summary>
        /// arr[0] must be a string; an empty array or another type makes the access or the cast
        /// throw. Unknown tab names do nothing.
        /// </summary>
        private void OnEvtChangeTab(params object[] arr) {
            string tabName = (string)arr[0];
            switch (tabName) {
                case "chip":
                    OnBtnGold();
                    break;
                case "diamond":
                    OnBtnDiamond();
                    break;
                case "conch":
                    OnBtnConch();
                    break;
                case "gift":
                    OnBtnGift();
                    break;
                 default:
                     break;
            }
        }

        /// <summary>
        /// 加载商店
        /// </summary>
        /// <param name="type"></param>
        private void InitScrollView(string type) {
            // shopType is stored before the list is built so that OnEvtBuySuccess later rebuilds
            // this same tab.
            this.shopType = type;
            // 清空
            for (int i = scrollRect.content.childCount - 1; i >= 0; i--) {
                DestroyImmediate(scrollRect.content.GetChild(i).gameObject);
            }
            switch (type) {
                case "chip":
                    for (int i = 0, max = ShopData.inst.chipList.Count; i < max; i++) {
                        // One ShopItem is loaded for each chipList entry, in list order; an empty
                        // list leaves the content empty.
                        var item = Asset.LoadPrefab<ShopItem>(scrollRect.content.transform, "ui_shop", "shop_item");
                        item.SetChipItemData(ShopData.inst.chipList[i]);
                    }
                    break;
                case "diamond":
                    for (int i = 0, max = ShopData.inst.diamondList.Count; i < max; i++) {
                        var item = Asset.LoadPrefab<ShopItem>(scrollRect.content.transform, "ui_shop", "shop_item");
                        item.SetDiamondItemData(ShopData.inst.diamondList[i]);
                    }
                    break;
                case "conch":
                    for (int i = 0, max = ShopData.inst.conchList.Count; i < max; i++) {
                        var item = Asset.LoadPrefab<ShopItem>(scrollRect.content.transform, "ui_shop", "shop_item");
                        item.SetConchItemData(ShopData.inst.conchList[i]);
                    }
                    break;
                case "gift":
                    // The scroll flag is set only when the load succeeded, but it is reset either
                    // way, so a failed load drops the request.
                    this.gift = Asset.LoadPrefab<ShopGift>(this.anchor.transform, "ui_shop", "shop_gift");
                    if (this.gift != null && Shop.isNeedScrollGift) {
                        this.gift.scrollToCrystal = true;
                    }
                    Shop.isNeedScrollGift = false;
                    break;
            }
            // This request goes out on every rebuild, whichever tab is built.
            NetSender.SendFishMsg("game", "get_privilege_add_ratio_info");

            // At vipLevel 9, only textHigh is shown and the method returns. hw_node, fish_node and
            // the progress texts keep their previous state.
            if (Me.vipLevel == 9) {
                this.textHigh.gameObject.SetActive(true);
                this.vipInfo.gameObject.SetActive(false);
                return;
            }
            this.textHigh.gameObject.SetActive(false);
            this.vipInfo.gameObject.SetActive(true);
            textCurVip.text = "VIP" + Me.vipLevel;
            textNextVip.text = "VIP" + (Me.vipLevel + 1);
            
            hw_node.SetActive(false);
            fish_node.SetActive(true);
            // The values use integer division by 10. For example, vipExp 250 and vipExpNext 1000
            // give "25/100", a slider value of 0.25 and a remaining amount of "75".
            this.vipPro.text = Me.vipExp/ 10 + "/" + (Me.vipExpNext / 10);
            slideVip.value = ((float)Me.vipExp) / Me.vipExpNext;
            textMoreCharge.text = ((Me.vipExpNext - Me.vipExp) / 10).ToString();
            textVip.text = "VIP" + (Me.vipLevel + 1);
            // Fixed local positions are written on each rebuild, overriding whatever layout the
            // prefab had.
            this.textMoreCharge.transform.localPosition = new Vector3(-266.7f, -205.8f, 0);
            this.textVip.transform.localPosition = new Vector3(-96.1f, -206.9f, 0);
        }

        /// <summary>
        /// The BI report is sent before the same-tab check, so repeated clicks are still reported.
        /// The early return prevents a second gift instance from being loaded.
        /// </summary>
        public void OnBtnGift() {
            BI.Inst.ReportBi(120084);
            if (this.shopType == "gift") {
                return;
            }

            InitScrollView("gift");
            textGift.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_gift");
            textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_coin");
            textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_counting");
            textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_diamond");
            this.textGift.SetNativeSize();
            this.textGold.SetNativeSize();
            this.textCoupon.SetNativeSize();
            this.textDiamond.SetNativeSize();

            btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");

            Invoke("OnEvtBuySuccess", 1f);

            SetLuckyWheelIcon(false);
        }

        /// <summary>
        /// MAGIC_UI_REFRESH is triggered before the window is destroyed, so listeners run while
        /// this shop still exists.
        /// </summary>
        public void OnBtnClose() {
            EventCenter.Trigger("MAGIC_UI_REFRESH");
            Destroy(gameObject);
        }
        
        private void OnEventShopClose(params object[] arr)
        {
            EventCenter.Trigger("MAGIC_UI_REFRESH");
            Destroy(gameObject);
        }
        
        /// <summary>
        /// Unlike the two close paths, this does not trigger MAGIC_UI_REFRESH.
        /// </summary>
        public void OnBtnVip() {
            Destroy(gameObject);
            UIPopup.Load("ui_lobby", "vip");
        }

        /// <summary>
        /// There is no same-tab check here, so clicking chip again rebuilds all items. Chip is the
        /// only tab that passes true to SetLuckyWheelIcon.
        /// </summary>
        public void OnBtnGold() {
            BI.Inst.ReportBi(120081);
            InitScrollView("chip");
            if (this.gift != null) {
                Destroy(this.gift.gameObject);
                this.gift = null;
            }

            textGift.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_gift");
            textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_coin");
            textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_counting");
            textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_diamond");
            this.textGift.SetNativeSize();
            this.textGold.SetNativeSize();
            this.textCoupon.SetNativeSize();
            this.textDiamond.SetNativeSize();

            btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
            btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");

            SetLuckyWheelIcon(true);
        }

        /// <summary>
        /// This follows the same sequence as OnBtnGold, but selects the diamond sprites and hides
        /// the lucky wheel info.
        /// </summary>
        public void OnBtnDiamond() {
            BI.Inst.ReportBi(120082);
            InitScrollView("diamond");
            if (this.gift != null) {
                Destroy(this.gift.gameObject);
                this.gift = null;
            }

            textGift.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_gift");
            textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_coin");
            textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_counting");
            textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_diamond");
            this.textGift.SetNativeSize();
            this.textGold.SetNativeSize();
            this.textCoupon.SetNativeSize();
            this.textDiamond.SetNativeSize();

            btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
            btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");

            SetLuckyWheelIcon(false);
        }

        /// <summary>
        /// This follows the same sequence as OnBtnGold, but selects the conch list and the counting
        /// sprites, and hides the lucky wheel info.
        /// </summary>
        public void OnBtnConch() {
            BI.Inst.ReportBi(120083);
            InitScrollView("conch");
            if (this.gift != null) {
                Destroy(this.gift.gameObject);
                this.gift = null;
            }

            textGift.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_gift");
            textGold.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_coin");
            textCoupon.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_white_counting");
            textDiamond.sprite = Asset.LoadSprite("atlas_shop_new", "shop_txt_blue_diamond");
            this.textGift.SetNativeSize();
            this.textGold.SetNativeSize();
            this.textCoupon.SetNativeSize();
            this.textDiamond.SetNativeSize();

            btnGold.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnDiamond.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");
            btnCoupon.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_common");
            btnGift.image.sprite = Asset.LoadSprite("atlas_shop_new", "shop_btn_blue_press");

            SetLuckyWheelIcon(false);

        }

        /// <summary>
        /// The data request is only sent. CheckShopVersion decides right away from the values
        /// ShopData and Store already hold, not from the reply.
        /// </summary>
        public static void ShowWindow(string type, bool isShowPenny = true) {
            NetSender.SendNewShopData();

            CheckShopVersion(type, isShowPenny);
        }
        
        /// <summary>
        /// The flag is set before routing. If routing ends at a first-charge popup or at NewerShop,
        /// the flag stays true until a later Shop gift build consumes it.
        /// </summary>
        public static void ShowWindowWithScrollGift(string type, bool isShowPenny = true, bool isScroll = true) {
            Shop.isNeedScrollGift = isScroll;
            NetSender.SendNewShopData();

            CheckShopVersion(type, isShowPenny);

        }

        /// <summary>
        /// Priority runs top down. If isNewerFirstCharge is true, FirstChargeNewer opens when
        /// isShowPenny is set and the newer charge has not been bought. Otherwise pennyType 2 opens
        /// FirstChargeCtrl, always on "chip", and pennyType 1 opens FirstCharge on the given type;
        /// both require isShowPenny and isPenny equal to 0. Any case that opens a popup returns
        /// early. For example, isNewerFirstCharge false, pennyType 2 and isPenny 1 fall through to
        /// the store checks.
        /// </summary>
        private static void CheckShopVersion(string type, bool isShowPenny = true) {

            // 弹出首充
            if (ShopData.inst.isNewerFirstCharge) {
                if (isShowPenny && !ShopData.inst.isBuyNewerFirstCharge) {
                    var pop = UIPopup.Load<FirstChargeNewer>("ui_shop_newer", "charge");
                    if (pop != null) {
                        pop.SetShopInfo(true, type);
                    }
                    return;
                }
            }
            else {
                // 1兆特惠
                if (ShopData.inst.pennyType == 2) {
                    if (isShowPenny && Store.inst.isPenny == 0) {
                        var pop = UIPopup.Load<FirstChargeCtrl>("ui_first_rechange", "main");
                        if (pop != null) {
                            pop.SetShopInfo(true, "chip");
                        }
                        return;
                    }
                }
                // 1元首充
                else if (ShopData.inst.pennyType == 1) {
                    if (isShowPenny && Store.inst.isPenny == 0) {
                        var pop = UIPopup.Load<FirstCharge>("ui_shop", "charge");
                        if (pop != null) {
                            pop.SetShopInfo(true, type);
                        }
                        return;
                    }    
                }
            }
            

            // With the new store open, the tabs map to NewerShop indices as chip 4, diamond 5,
            // conch 6 and gift 3. An unknown type still sends the config request but opens no
            // window.
            if (ShopData.inst.isNewStoreOpen) {
                NetSender.RequestNewGiftStoreConfig();
                switch (type) {
                    case "chip":
                        var ch = UIPopup.Load<NewerShop>("ui_shop_newer", "newer_shop", false);
                        if (ch != null) {
                            ch.OnBtnTab(4);
                        }
                        break;
                    case "diamond":
                        var dia = UIPopup.Load<NewerShop>("ui_shop_newer", "newer_shop", false);
                        if (dia != null) {
                            dia.OnBtnTab(5);
                        }
                        break;
                    case "conch":
                        var sh = UIPopup.Load<NewerShop>("ui_shop_newer", "newer_shop", false);
                        if (sh != null) {
                            sh.OnBtnTab(6);
                        }
                        break;
                    case "gift":
                        var gif = UIPopup.Load<NewerShop>("ui_shop_newer", "newer_shop", false);
                        if (gif != null) {
                            gif.OnBtnTab(3);
                        }
                        break;
                }

                return;

            }

            // 老版本商店
            switch (type) {
                case "chip":
                    var shop = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (shop != null) {
                        shop.OnBtnGold();
                    }

                    break;
                case "diamond":
                    var shop2 = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (shop2 != null) {
                        shop2.OnBtnDiamond();
                    }

                    break;
                case "conch":
                    var shop3 = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (shop3 != null) {
                        shop3.OnBtnConch();
                    }

                    break;
                case "gift":
                    var shop4 = UIPopup.Load<Shop>("ui_shop", "shop");
                    if (shop4 != null) {
                        shop4.OnBtnGift();
                    }

                    break;
            }
        }

        /// <summary>
        /// From another tab, the first click only switches to chip. A click while chip is already
        /// shown opens the introduction.
        /// </summary>
        public void OnClickLuckyWheelWheelBtn()
        {
            if (this.shopType == "chip")
            {
                ShowLuckyWheelIntroduce();
            }
            else
            {
                OnBtnGold();
            }
        }
        
        public void ShowLuckyWheelIntroduce()
        {
            // The popup is closed by whichever Button is first found among its children.
            var go = UIPopup.Load("ui_lucky_wheel", "lucky_wheel_info");
            go.GetComponentInChildren<Button>().onClick.AddListener(() => 
            {
                Destroy(go);
            });
        }

        /// <summary>
        /// While the activity is open, only luckyWheelInfo follows the flag and the other two
        /// widgets are left untouched. While it is closed, all three are hidden whatever the flag
        /// says.
        /// </summary>
        private void SetLuckyWheelIcon(bool flag)
        {
            if (ActivityLuckyWheelModel.isActivityOpen)
            {
                if (luckyWheelInfo)
                {
                    luckyWheelInfo.SetActive(flag);
                }
            }
            else
            {
                if (luckyWheelBtnIcon != null)
                {
                    luckyWheelBtnIcon.SetActive(false);
                }
                if (luckyWheelInfo != null)
                {
                    luckyWheelInfo.SetActive(false);
                }
                if (luckyWheelWheel != null)
                {
                    luckyWheelWheel.SetActive(false);
                }
            }
        }
        
        // 商店是否可以领免费不满足
        private static bool GetDayGiftFree() {
            foreach (var pp in ShopData.inst.dayLists) {
                if (pp.value == "") {
                    return !pp.soldOut;
                }
            }

            return false;
        }

        private static bool GetWeekGiftFree() {
            foreach (var pp in ShopData.inst.weekLists) {
                if (pp.value == "") {
                    return !pp.soldOut;
                }
            }

            return false;
        }

        private static bool GetMonthGiftFree() {
            foreach (var pp in ShopData.inst.monthLists) {
                if (pp.value == "") {
                    return !pp.soldOut;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Maps the integers 1, 2 and 4 to string keys; 3 has no entry.
        /// </summary>
        public static Dictionary<int, string> productNames = new Dictionary<int, string> {
            { 1, "string_jinbi"  },
            { 2, "string_zuanshi" },
            { 4, "string_dianquan"  },
        };
    }
}
