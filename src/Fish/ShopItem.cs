/*
 * Fills one shop entry for chips, diamonds or conch from a ShopData.CommonProduct and handles its
 * button. Each Set...ItemData method stores the product, id and type, then writes price, icon,
 * give amount and name, with a layout that differs by type. OnBtnItem orders conch products
 * directly. For other types it compares the stored price with the conch balance to choose a
 * StoreEx purchase, a top-up prompt or a confirmed order. OnEvtShopThemeAddition shows a theme
 * badge for this product and, for chips with a positive addition, alternates it with the artifact
 * badge.
 */
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class ShopItem : MonoBehaviour
    {
        public Button btnItem;
        public Text twiceImg;
        public Text textPrice;
        public TextMeshProUGUI textName;
        public Image productIcon;
        public Text textGive;
        /// <summary>
        /// Decides the branch taken in OnBtnItem and whether the theme event animates both badges.
        /// </summary>
        public ShopData.ProductType productType;
        public string id;
        public int innerid;
        public GameObject artifactAddition;
        public GameObject themeAddition;

        public GameObject vipPoint;
        public Text pointNumber;

        public TextMeshProUGUI intro2;
        /// <summary>
        /// Last product passed to a Set method. OnBtnItem reads its price and name.
        /// </summary>
        ShopData.CommonProduct product;
        
        public GameObject luckyWheelPanel;

        void OnEvtBuyGoldAddtion(object[] arr)
        {
        }

        private void OnEvtShopThemeAddition(object[] arr)
        {
            MsgShopThemeAddition msg = (MsgShopThemeAddition)arr[0];
            if (msg.items.ContainsKey(id))
            {
                MsgShopThemeAddition.Item item = msg.items[id];
                Image itemIcon = themeAddition.transform.Find("icon").GetComponent<Image>();
                Text itemCount = themeAddition.transform.Find("count").GetComponent<Text>();
                itemIcon.sprite = Asset.LoadSprite("atlas_icon", item.itemIcon);
                itemCount.text = item.itemCount;
                // Both badges cycle only for chip products when the message carries a positive
                // addition. Otherwise the artifact badge is hidden and the theme badge stays where
                // it is.
                if (msg.addition > 0 && productType == ShopData.ProductType.Chip)
                {
                    artifactAddition.SetActive(true);
                    themeAddition.SetActive(true);
                    themeAddition.transform.localPosition = new Vector2(-56f, -70f);
                    ShiftAddition();
                }
                else
                {
                    artifactAddition.SetActive(false);
                    themeAddition.SetActive(true);
                }
            }
        }

        private void ShiftAddition()
        {
            // Actions are stopped first so a repeated event replaces the loop. Both sequences last
            // five seconds per cycle. The artifact badge leaves upward as the theme badge rises
            // from -70 to -11, then returns from -50 to 11 as the theme badge moves on to 50.
            artifactAddition.StopAllActions();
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
                    GAction.MoveTo(0.5f, new Vector2(-56f, -11f)),
                    GAction.DelayTime(2f),
                    GAction.MoveTo(0.5f, new Vector2(-56f, 50f))
            ))
            );

        }

        public void SetChipItemData(ShopData.CommonProduct info)
        {
            // A null product is ignored and leaves the entry's previous contents.
            if (info == null)
            {
                return;
            }
            product = info;
            productType = info.type;
            id = info.productId;
            innerid = info.innerId;
            twiceImg.text = Config.Str("string_zaizengjinbi");
            // ConchExChange prices read as an amount with the 点券 suffix. Every other buy type gets
            // a ￥ prefix.
            if (info.buyType == ShopData.BuyType.ConchExChange)
            {
                textPrice.text = new StringBuilder(info.price.ToString()).Append("点券").ToString();
            }
            else
            {
                textPrice.text = new StringBuilder("￥").Append(info.price.ToString()).ToString();
            }
            productIcon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
            textGive.text = Utils.MoneyFormat(info.number);
            textName.text = info.name.ToString();
            if (info.addChipRation > 0)
            {
                artifactAddition.SetActive(true);
                Text artifactValue = artifactAddition.transform.Find("value").GetComponent<Text>();
                // The ratio is rounded up at five decimals, and the product is taken in long
                // before dividing. Number 200000 with ratio 0.25 gives 200000 * 25000 =
                // 5,000,000,000, above the int range, then 50000 after dividing by 100000.
                long artifactChip = (long)info.number * Mathf.CeilToInt(info.addChipRation * 100000) / 100000;
                artifactValue.text = Utils.AbbrWan(artifactChip);
            }
            // A product found in the lucky wheel shop list turns on the lucky wheel panel, and the
            // loop stops at the first match.
            foreach (string productId in ActivityLuckyWheelModel.shopList)
            {
                if (productId == info.productId)
                {
                    luckyWheelPanel.SetActive(true);
                    return;
                }
            }         
        }

        public void SetDiamondItemData(ShopData.CommonProduct info)
        {
            if (info == null)
            {
                return;
            }
            product = info;
            productType = ShopData.ProductType.Diamond;
            id = info.productId;
            innerid = info.innerId;
            // First-time purchases show the bonus text and give amount. Otherwise both are hidden
            // and the icon is reset to unit scale at (-2, 20).
            if (info.isFirstBuy)
            {
                twiceImg.gameObject.SetActive(true);
                textGive.gameObject.SetActive(true);
            }
            else
            {
                twiceImg.gameObject.SetActive(false);
                textGive.gameObject.SetActive(false);
                productIcon.transform.localScale = new Vector3(1, 1, 1);
                productIcon.transform.localPosition = new Vector3(-2, 20, 0);
            }
            twiceImg.text = Config.Str("string_zaizengzuanshi");
            if (info.buyType == ShopData.BuyType.ConchExChange)
            {
                textPrice.text = new StringBuilder(info.price.ToString()).Append("点券").ToString();
            }
            else
            {
                textPrice.text = new StringBuilder("￥").Append(info.price.ToString()).ToString();
            }
            productIcon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
            textGive.text = Utils.MoneyFormat(info.number);
            textName.text = info.name.ToString();
        }

        public void SetConchItemData(ShopData.CommonProduct info)
        {
            if (info == null)
            {
                return;
            }
            product = info;
            id = info.productId;
            productType = ShopData.ProductType.Conch;
            // Conch entries never show the bonus text or give amount, and their price label is
            // enlarged to 1.1.
            twiceImg.gameObject.SetActive(false);
            textGive.gameObject.SetActive(false);
            productIcon.transform.localScale = new Vector3(1, 1, 1);
            productIcon.transform.localPosition = new Vector3(-2, 20, 0);
            if (info.buyType == ShopData.BuyType.ConchExChange)
            {
                textPrice.text = new StringBuilder(info.price.ToString()).Append("点券").ToString();
            }
            else
            {
                textPrice.text = new StringBuilder("￥").Append(info.price.ToString()).ToString();
            }
            textPrice.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            productIcon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
            textGive.text = Utils.MoneyFormat(info.number);
            textName.text = info.name.ToString();
        }

        public void OnBtnItem()
        {
            // Conch products are ordered at once, with no confirmation or balance check.
            if (productType == ShopData.ProductType.Conch)
            {
                NetSender.OrderTransaction(id);
            }
            else
            {
                // Uses the product stored by the last Set call, so one of them must have run with
                // a non-null product.
                int needConch = product.price;
                // A short balance with certification goes to StoreEx directly. Without
                // certification, confirming the box opens the conch tab.
                if (HandlerPlayerProperty.inst.conch < needConch)
                {
                    if (Certificate.inst.isCertification == true)
                    {
                        StoreEx.inst.Buy(id, product.name, needConch);
                        return;
                    }
                    MessageBox.Inst.Show(ShowConch, null, "点券不足，请充值");
                }
                else
                {
                    // Enough balance asks the player to confirm spending needConch before the
                    // order is sent.
                    MessageBox.Inst.Show(DoOrderTransaction, null, string.Format(Config.Str("string_xiaohaodianquanduihuan"), needConch, "", product.name));
                }
            }
        }

        private void ShowConch()
        {
            // Confirm handler of the top-up box: it switches to the conch tab and also prompts
            // certification when it is missing.
            EventCenter.Trigger("shop_change_tab", "conch");
            if (Certificate.inst.isCertification == false)
            {
                EventCenter.Trigger("certification_tip", 2);
            }
        }

        void DoOrderTransaction()
        {
            NetSender.OrderTransaction(id);
        }
    }
}
