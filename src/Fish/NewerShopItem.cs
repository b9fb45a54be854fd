/*
 * Fills one product card of the newer shop for chips, diamonds or conch from a
 * ShopData.CommonProduct, and handles taps on it. Each Set…ItemData method stores the product
 * along with its id and type, which OnBtnItem and the theme-addition handler read afterwards.
 * OnBtnItem sends conch products straight to an order. For other types it compares the price with
 * the player's conch balance to choose a confirmation dialog, a StoreEx purchase or a top-up
 * prompt. OnEvtShopThemeAddition fills the theme badge from a MsgShopThemeAddition keyed by
 * product id, and for chips with a bonus it alternates the two badges through ShiftAddition.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
	public class NewerShopItem : MonoBehaviour
	{
		// 按钮
		public Button btnItem;
		// 充值赠送档位｜再赠金币
		public Text twiceImg;
		// 档位价格显示
		public Text textPrice;
		// 档位名称显示
		public TextMeshProUGUI textName;
		// 档位道具系统显示
		public Image productIcon;
		// 赠送道具数量
		public Text textGive;
		// 道具类型
		public ShopData.ProductType productType;
		// 赠送道具系统id
		public string id;

		public int innerid;

		public GameObject artifactAddition;

		public GameObject themeAddition;

		public GameObject vipPoint;

		public Text pointNumber;

		public TextMeshProUGUI intro2;

		/// <summary>
		/// This is the last product passed to a Set…ItemData method, and OnBtnItem reads its price
		/// and name for non-conch types.
		/// </summary>
		ShopData.CommonProduct product;

		// 抽奖转盘活动预告
		public GameObject luckyWheelPanel;

		void OnEvtShopThemeAddition(object[] arr)
		{
			// arr[0] is cast without a check, so the caller must pass a MsgShopThemeAddition
			// first.
			MsgShopThemeAddition msg = (MsgShopThemeAddition)arr[0];
			if (msg.items.ContainsKey(id))
			{
				MsgShopThemeAddition.Item item = msg.items[id];
				Image icon = themeAddition.transform.Find("icon").GetComponent<Image>();
				Text count = themeAddition.transform.Find("count").GetComponent<Text>();
				icon.sprite = Asset.LoadSprite("atlas_icon", item.itemIcon);
				count.text = item.itemCount;

				// The artifact badge and the sliding loop are used only for chip products when the
				// message's addition is positive. Otherwise only the theme badge shows, at
				// whatever position it already had.
				if (msg.addition > 0 && productType == ShopData.ProductType.Chip)
				{
					artifactAddition.SetActive(true);
					themeAddition.SetActive(true);
					themeAddition.transform.localPosition = new Vector2(-56, -70);
					ShiftAddition();
				}
				else
				{
					artifactAddition.SetActive(false);
					themeAddition.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Same 5-second cycle as the gift card's ShiftAddition, except that the theme badge's
		/// middle stop is y -11 instead of -8.
		/// </summary>
		void ShiftAddition()
		{
			artifactAddition.StopAllActions();
			artifactAddition.RunAction(GAction.RepeatForever(GAction.Sequence(
				GAction.DelayTime(2f),
				GAction.MoveTo(0.5f, new Vector2(0f, 60f)),
				GAction.MoveTo(0f, new Vector2(0f, -50f)),
				GAction.DelayTime(2f),
				GAction.MoveTo(0.5f, new Vector2(0f, 11f))
			)));

			themeAddition.StopAllActions();
			themeAddition.RunAction(GAction.RepeatForever(GAction.Sequence(
				GAction.MoveTo(0f, new Vector2(-56, -70)),
				GAction.DelayTime(2f),
				GAction.MoveTo(0.5f, new Vector2(-56f, -11f)),
				GAction.DelayTime(2f),
				GAction.MoveTo(0.5f, new Vector2(-56f, 50f))
			)));
		}

		/// <summary>
		/// 筹码道具数据填充
		/// </summary>
		/// <param name="info">道具数据</param>
		public void SetChipItemData(ShopData.CommonProduct info)
		{
			if (info == null)
				return;
			product = info;
			productType = info.type;
			id = info.productId;
			innerid = info.innerId;
			twiceImg.text = Config.Str("string_zaizengjinbi");
			// Conch-exchange products show the price followed by 点券, and all other buy types show
			// it after a ￥ prefix.
			if (info.buyType == ShopData.BuyType.ConchExChange) {
				textPrice.text = new StringBuilder(info.price.ToString()).Append("点券").ToString();
			} else {
				textPrice.text = new StringBuilder("￥").Append(info.price.ToString()).ToString();
			}
			productIcon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
			textGive.text = Utils.MoneyFormat(info.number, 7);
			textName.text = info.name.ToString();

			// 金币增加百分比
			if (info.addChipRation > 0)
			{
				artifactAddition.SetActive(true);
				Text artifactAdditionValue = artifactAddition.transform.Find("value").GetComponent<Text>();
				// The bonus is number × ratio, with the ratio rounded up to five decimals by
				// CeilToInt and long arithmetic used for the product. Example: number 100000 and
				// addChipRation 0.25 give 100000 × 25000 / 100000 = 25000. A ratio of 0 or less
				// leaves the badge's active state unchanged.
				long number = (long)info.number * (long)Mathf.CeilToInt(info.addChipRation * 100000) / 100000;
				artifactAdditionValue.text = Utils.AbbrWan(number);
			}

		}

		/// <summary>
		/// 钻石道具数据填充
		/// </summary>
		/// <param name="info">道具数据</param>
		public void SetDiamondItemData(ShopData.CommonProduct info)
		{
			if (info == null)
				return;
			product = info;
			productType = ShopData.ProductType.Diamond;
			id = info.productId;
			innerid = info.innerId;
			// Without the first-buy bonus, the bonus label and count are hidden and the icon is
			// reset to scale 1 at (-2, 20). With the bonus they are shown again and the icon
			// transform is left as it is.
			if (!info.isFirstBuy)
			{
				twiceImg.gameObject.SetActive(false);
				textGive.gameObject.SetActive(false);
				productIcon.transform.localScale = new Vector3(1, 1, 1);
				productIcon.transform.localPosition = new Vector3(-2, 20, 0);
			}
			else
			{
				twiceImg.gameObject.SetActive(true);
				textGive.gameObject.SetActive(true);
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
			textGive.text = Utils.MoneyFormat(info.number, 7);
			textName.text = info.name.ToString();
		}

		/// <summary>
		/// 点券道具数据填充
		/// </summary>
		/// <param name="info">道具数据</param>
		public void SetConchItemData(ShopData.CommonProduct info)
		{
			if (info == null)
				return;
			product = info;
			id = info.productId;
			// The conch layout always hides the bonus label and count and enlarges the price text
			// to 1.1. innerid is not updated here.
			productType = ShopData.ProductType.Conch;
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
			textGive.text = Utils.MoneyFormat(info.number, 7);
			textName.text = info.name.ToString();
		}

		public void OnBtnItem()
		{
			// Conch products are ordered directly, with no balance check or confirmation.
			if (productType == ShopData.ProductType.Conch)
			{
				NetSender.OrderTransaction(id);
			}
			else
			{
				int price = product.price;
				// With too few conch, certified players buy through StoreEx and uncertified
				// players get the top-up prompt. Otherwise the confirmation dialog is formatted
				// with the price, an empty string and the product name.
				if (HandlerPlayerProperty.inst.conch < price)
				{
					if (Certificate.inst.isCertification)
					{
						StoreEx.inst.Buy(id, product.name, price);
					}
					else
					{
						MessageBox.Inst.Show(ShowConch, null, "点券不足，请充值");
					}
				}
				else
				{
					MessageBox.Inst.Show(DoOrderTransaction, null, string.Format(Config.Str("string_xiaohaodianquanduihuan"), price, "" , product.name));
				}
			}
		}

		private void ShowConch()
		{
			// Opens the conch shop window, then shows the certification tip with argument 2 when
			// the player is not certified.
			Shop.ShowWindow("conch", false);
			if (!Certificate.inst.isCertification)
			{
				EventCenter.Trigger("certification_tip", 2);
			}
		}

		private void DoOrderTransaction()
		{
			NetSender.OrderTransaction(id);
		}
	}
}
