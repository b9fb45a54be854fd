/*
 * Fills one gift-store entry from a MsgGiftStore.Package and handles its buttons. SetData sets the
 * title by purchase limit, then the icon, description, tips, up to three item slots, value label,
 * price and sold-out state. It then starts a per-item countdown that shows the sold-out overlay
 * when it ends. While enabled, a "shop_theme_addition" event for this product shows a theme bonus
 * badge and cycles it with the artifact bonus badge. OnBtn chooses between a free claim, a StoreEx
 * purchase and a confirmed spend of the conch balance, depending on price and balance.
 */
using System;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;

namespace Fish
{
    public class ShopGiftItem : MonoBehaviour
    {
        public GameRedDot redDot;
        string prodId;
        public TextMeshProUGUI title;
        public Image icon;
        public GameObject artifactAddition;
        public GameObject themeAddition;
        public GameObject descBg;
        public Text desc;
        public GameObject tips;
        public TextMeshProUGUI tipsTxt;
        public GameObject arrow1;
        public GameObject arrow2;
        public GameObject item1;
        public Image itemIcon1;
        public Text itemCount1;
        public GameObject item2;
        public Image itemIcon2;
        public Text itemCount2;
        public GameObject item3;
        public Image itemIcon3;
        public Text itemCount3;
        public Image label;
        public Image value;
        public TextMeshProUGUI countdown;
        public Text price;
        public GameObject soldOut;
        public GameObject vipPoint;
        public Text pointNumber;
        /// <summary>
        /// Remaining countdown, lowered by one each second by _OnCountdown.
        /// </summary>
        int seconds;
        /// <summary>
        /// Price after the tenfold scaling in SetData. Zero marks a free claim in OnBtn.
        /// </summary>
        int nPrice;
        /// <summary>
        /// Kept from the package so OnSoldOut can choose its message later.
        /// </summary>
        string limit_type;
        public void SetData(MsgGiftStore.Package package)
        {
            prodId = package.prodId;
            // The red dot is named 0.1 seconds later, using whatever prodId holds at that moment.
            Invoke("SetRedDot", 0.1f);
            // One specific product gets an extra frame effect while it is still on sale.
            if (prodId == "TY28GIFTSTORE12209" && package.soldOut == false)
            {
                Asset.LoadPrefab(transform, "ui_effect", "shop_item_biankuang");
            }
            // Only "life" and "perDay" rewrite the title. Any other limit type leaves the previous
            // title text in place.
            switch (package.limit_type)
            {
                case "life":
                    title.text = string.Format(Config.Str("string_zhongshenxiangouXci"), package.title);
                    break;
                case "perDay":
                    title.text = string.Format(Config.Str("string_meirixiangouXci"), package.title);
                    break;
            }
            limit_type = package.limit_type;
            CheckArtifactAddtin(package);
            SetIcon(package.icon);
            // The background follows whether desc is empty, but the text is always replaced with
            // the Config lookup.
            descBg.SetActive(!string.IsNullOrEmpty(package.desc));
            desc.text = Config.Str(package.desc);
            SetTips(package.tips, package.tipsType);
            SetItems(package);
            // With no value sprite, the free label is centred at x 0. Otherwise the value label
            // moves left to x -68 to make room for the value image.
            if (string.IsNullOrEmpty(package.value))
            {
                label.sprite = Asset.LoadSprite("atlas_gift", "gift_txt_free");
                label.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -78);
                label.SetNativeSize();
                value.gameObject.SetActive(false);
            }
            else
            {
                label.sprite = Asset.LoadSprite("atlas_gift", "gift_value");
                label.GetComponent<RectTransform>().anchoredPosition = new Vector2(-68, -78);
                label.SetNativeSize();
                value.gameObject.SetActive(true);
                value.sprite = Asset.LoadSprite("atlas_gift", package.value);
                value.SetNativeSize();
            }
            SetCountdown(package.countdown);
            // Prices are scaled by ten. A price of 1 gives nPrice 10 and shows as "￥1", while a
            // price of 6 gives 60 and shows as 60 with the 点券 suffix.
            nPrice = package.price * 10;
            if (nPrice == 10)
            {
                price.text = string.Format("￥1");
            }
            else
            {
                price.text = string.Format("{0}点券", nPrice);
            }
            soldOut.SetActive(package.soldOut);
        }

        private void OnEnable()
        {
            EventCenter.Listen("shop_theme_addition", OnEvtShopThemeAddition);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("shop_theme_addition", OnEvtShopThemeAddition);
        }

        private void OnEvtShopThemeAddition(object[] arr)
        {
            // The message is read from the first event argument. Only an entry whose prodId is a
            // key reacts.
            MsgShopThemeAddition msg = (MsgShopThemeAddition)arr[0];
            if (msg.items.ContainsKey(prodId))
            {
                MsgShopThemeAddition.Item item = msg.items[prodId];
                Image itemIcon = themeAddition.transform.Find("icon").GetComponent<Image>();
                Text itemCount = themeAddition.transform.Find("count").GetComponent<Text>();
                itemIcon.sprite = Asset.LoadSprite("atlas_icon", item.itemIcon);
                itemCount.text = item.itemCount;
                // Both badges are shown even if CheckArtifactAddtin hid the artifact badge. The
                // theme badge is placed at its start position before the loop begins.
                artifactAddition.SetActive(true);
                themeAddition.SetActive(true);
                themeAddition.transform.localPosition = new Vector2(-56f, -70f);
                ShiftAddition();
            }
        }

        private void ShiftAddition()
        {
            // Each badge's running actions are stopped before a new endless sequence starts, so a
            // repeated event replaces the loop instead of adding another.
            artifactAddition.StopAllActions();
            // Both sequences last five seconds, so they stay in step. In the first half-second
            // move, the artifact badge slides up to y 60 while the theme badge rises from -70 to
            // -8. In the last move, the artifact badge comes back from -50 to 11 as the theme
            // badge moves on to 50.
            artifactAddition.RunAction(GAction.RepeatForever(GAction.Sequence(
                    GAction.DelayTime(2f),
                    GAction.MoveTo(0.5f, new Vector2(0f, 60f)),
                    GAction.MoveTo(0f, new Vector2(0f, -50f)),
                    GAction.DelayTime(2f),
                    GAction.MoveTo(0.5f, new Vector2(0f, 11f))
            ))
            );
            themeAddition.StopAllActions();
            themeAddition.RunAction(GAction.RepeatForever(GAction.Sequence(
                    GAction.MoveTo(0f, new Vector2(-56f, -70f)),
                    GAction.DelayTime(2f),
                    GAction.MoveTo(0.5f, new Vector2(-56f, -8f)),
                    GAction.DelayTime(2f),
                    GAction.MoveTo(0.5f, new Vector2(-56f, 50f))
            ))
            );

        }

        void SetRedDot()
        {
            redDot.SetDotName("gift_store_" + prodId);
        }

        public void OnSoldOut()
        {
            // Only "life" gets the first message. Every other limit type, including null, gets the
            // second.
            if (limit_type == "life")
            {
                MessageBox.Inst.Show(Config.Str("string_libaoshouqin1"));
            }
            else
            {
                MessageBox.Inst.Show(Config.Str("string_libaoshouqin2"));
            }
        }

        public void OnBtn()
        {
            // A zero price skips all balance checks and sends a free-claim message with the
            // product id.
            if (nPrice == 0)
            {
                NetSender.SendFishMsg("game", "gift_store_free_get", "productId", prodId);
            }
            else
            {
                // A direct purchase happens when certified and either the balance is below the
                // price or one specific product is not yet marked bought in Store. Uncertified
                // players are instead offered the conch tab.
                if (HandlerPlayerProperty.inst.conch < nPrice || (prodId == "TY28TEXGIFTSTORE12209" && !Store.inst.bought1Gift))
                {
                    if (Certificate.inst.isCertification == true)
                    {
                        StoreEx.inst.Buy(prodId, "", "礼包", nPrice);
                        return;
                    }
                    MessageBox.Inst.Show(ShowConch, null, "点券不足，请充值");
                }
                else
                {
                    // With enough balance, the order is sent only after the player confirms the
                    // box.
                    MessageBox.Inst.Show(DoOrderTransaction, null, string.Format(Config.Str("string_xiaohaodianquanduanhuanlibao"), nPrice));
                }
            }
        }

        private void ShowConch()
        {
            EventCenter.Trigger("shop_change_tab", "conch");
            // The tab switch always happens. The certification prompt is added only when
            // certification is missing.
            if (Certificate.inst.isCertification == false)
            {
                EventCenter.Trigger("certification_tip", 2);
            }
        }

        void DoOrderTransaction()
        {
            NetSender.OrderTransaction(prodId);
        }

        void SetIcon(string _icon)
        {
            Sprite sprite;
            // atlas_icon is tried first, and atlas_gift is used when that lookup returns null.
            sprite = Asset.LoadSprite("atlas_icon", _icon);
            if (sprite == null)
            {
                sprite = Asset.LoadSprite("atlas_gift", _icon);
            }
            icon.sprite = sprite;
            icon.SetNativeSize();
        }
        void CheckArtifactAddtin(MsgGiftStore.Package package)
        {
            // A positive addition shows the artifact badge with its value formatted by
            // Utils.MoneyFormat. Zero or negative hides it.
            if (package.addition > 0)
            {
                artifactAddition.SetActive(true);
                artifactAddition.transform.Find("value").GetComponent<Text>().text = Utils.MoneyFormat(package.addition);
            }
            else
            {
                artifactAddition.SetActive(false);
            }
        }

        void SetTips(string _tips, int tipsType)
        {
            if (string.IsNullOrEmpty(_tips))
            {
                tips.SetActive(false);
            }
            else
            {
                tips.SetActive(true);
                tipsTxt.text = Config.Str(_tips);
                // Both arrows appear only for tipsType 2. The tip text shows for any type once
                // _tips is non-empty.
                arrow1.SetActive(tipsType == 2);
                arrow2.SetActive(tipsType == 2);
            }
        }

        void SetItems(MsgGiftStore.Package package)
        {
            // One item uses the middle slot alone. Two use the outer slots pulled in to x ±30.
            // Three or more fill all slots with the outer ones at ±60, and items past the third
            // are not shown. An empty list hides every slot.
            if (package.items.Count == 1)
            {
                item1.SetActive(false);
                item2.SetActive(true);
                item3.SetActive(false);
                itemIcon2.sprite = Asset.LoadSprite("atlas_icon", package.items[0].icon);
                itemCount2.text = package.items[0].count;
            }
            else if (package.items.Count == 2)
            {
                item1.SetActive(true);
                item2.SetActive(false);
                item3.SetActive(true);
                item1.transform.localPosition = new Vector2(-30f, 0f);
                item3.transform.localPosition = new Vector2(30f, 0f);
                itemIcon1.sprite = Asset.LoadSprite("atlas_icon", package.items[0].icon);
                itemCount1.text = package.items[0].count;
                itemIcon3.sprite = Asset.LoadSprite("atlas_icon", package.items[1].icon);
                itemCount3.text = package.items[1].count;
            }
            else if (package.items.Count >= 3)
            {
                item1.SetActive(true);
                item2.SetActive(true);
                item3.SetActive(true);
                item1.transform.localPosition = new Vector2(-60f, 0f);
                item3.transform.localPosition = new Vector2(60f, 0f);
                itemIcon1.sprite = Asset.LoadSprite("atlas_icon", package.items[0].icon);
                itemCount1.text = package.items[0].count;
                itemIcon2.sprite = Asset.LoadSprite("atlas_icon", package.items[1].icon);
                itemCount2.text = package.items[1].count;
                itemIcon3.sprite = Asset.LoadSprite("atlas_icon", package.items[2].icon);
                itemCount3.text = package.items[2].count;
            }
            else
            {
                item1.SetActive(false);
                item2.SetActive(false);
                item3.SetActive(false);
            }
        }

        /// <summary>
        /// A value of zero or less hides the timer. Any running countdown is cancelled first, so
        /// calling SetData again neither doubles the tick rate nor lets the old one run on.
        /// </summary>
        void SetCountdown(int _seconds)
        {
            CancelInvoke("_OnCountdown");
            if (_seconds <= 0)
            {
                countdown.gameObject.SetActive(false);
                return;
            }
            seconds = _seconds;
            countdown.gameObject.SetActive(true);
            countdown.text = _FormatSeconds(_seconds);
            // The label is already written here, so the first tick waits one second instead of
            // running at once.
            InvokeRepeating("_OnCountdown", 1f, 1f);
        }

        void _OnCountdown()
        {
            seconds--;
            if (seconds <= 0)
            {
                countdown.gameObject.SetActive(false);
                // Reaching zero also shows the sold-out overlay, in addition to hiding the timer.
                soldOut.SetActive(true);
                CancelInvoke("_OnCountdown");
            }
            else
            {
                countdown.text = _FormatSeconds(seconds);
            }
        }

        string _FormatSeconds(int seconds)
        {
            // There is no day part, so hours run past 24. For example, 90061 passes 25 hours, 1
            // minute and 1 second to the localized format.
            int hours = seconds / 3600;
            seconds = seconds % 3600;
            int min = seconds / 60;
            seconds = seconds % 60;
            return string.Format(Config.Str("string_libaoxiaoshi"), hours, min, seconds);
        }
    }
}
