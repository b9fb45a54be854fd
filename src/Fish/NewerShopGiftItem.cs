/*
 * Fills one gift-package card of the newer shop from a MsgNewGiftStore.Package and handles taps on
 * it. SetData must run first: it stores prodId, limit_type and nPrice, which OnBtn, OnSoldOut and
 * the theme-addition handler read later. While the card is enabled it listens for
 * shop_theme_addition. When that message has an entry for this card's prodId, the card shows the
 * theme bonus and starts a looping slide that alternates it with the artifact bonus. OnBtn uses
 * nPrice and the player's conch balance to choose among a free claim, a confirmed conch exchange
 * and a purchase through StoreEx.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
	public class NewerShopGiftItem : MonoBehaviour
	{
		public GameObject redDot;
		/// <summary>
		/// Null until SetData runs; it is the key used both for the theme-addition lookup and for
		/// every order sent from this card.
		/// </summary>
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
		/// Countdown seconds left, set by SetCountdown and decremented once per tick by
		/// _OnCountdown.
		/// </summary>
		int seconds;
		/// <summary>
		/// package.price times ten. It is compared directly with the player's conch balance, and
		/// zero means a free package.
		/// </summary>
		int nPrice;
		string limit_type;

		public void SetData(MsgNewGiftStore.Package package)
		{
			prodId = package.prodId;

			// Only this one product id, and only while it is not sold out, gets the extra border
			// effect prefab loaded under the card.
			if (prodId == "TY28GIFTSTORE12209" && !package.soldOut)
			{
				Asset.LoadPrefab(transform, "ui_effect", "shop_item_biankuang", true);
			}

			// A limit_type outside these four leaves title.text as it was, so a reused card keeps
			// its earlier title.
			switch (package.limit_type)
			{
				case "life": title.text = string.Format(Config.Str("string_zhongshenxiangouXci"), package.title);  break;
				case "perDay": title.text = string.Format(Config.Str("string_meirixiangouXci"), package.title); break;
				case "perWeek": title.text = string.Format(Config.Str("string_meizhouxiangouXci"), package.title); break;
				case "perMonth": title.text = string.Format(Config.Str("string_meiyuexiangouXci"), package.title); break;
			}
			limit_type = package.limit_type;
			CheckArtifactAddtin(package);
			SetIcon(package.icon);
			// The background is hidden for a null or empty desc, yet desc.text is still assigned
			// from Config.Str.
			descBg.SetActive(!string.IsNullOrEmpty(package.desc));
			desc.text = Config.Str(package.desc);
			SetTips(package.tips, package.tipsType);
			SetItems(package);

			// An empty value marks a free package: the free label sits centred at x 0 and the red
			// dot shows unless sold out. Otherwise the label moves to x -39 to leave room for the
			// value sprite, and the red dot is off.
			if (string.IsNullOrEmpty(package.value))
			{
				label.sprite = Asset.LoadSprite("atlas_gift", "gift_txt_free");
				label.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -84);
				label.SetNativeSize();
				value.gameObject.SetActive(false);
				redDot.SetActive(!package.soldOut);
			}
			else
			{
				label.sprite = Asset.LoadSprite("atlas_shop_newer", "shop_txt_low");
				label.GetComponent<RectTransform>().anchoredPosition = new Vector2(-39, -84);
				label.SetNativeSize();
				value.gameObject.SetActive(true);
				value.sprite = Asset.LoadSprite("atlas_shop_newer", package.value);
				value.SetNativeSize();
				redDot.SetActive(false);
			}

			countdown.gameObject.SetActive(false);
			// Example: package.price 1 gives nPrice 10, shown with the ￥1 text. Price 6 gives 60
			// with the 点券 suffix, and price 0 gives 0, which OnBtn treats as a free claim.
			nPrice = package.price * 10;
			if (nPrice == 10)
			{
				price.text = "￥1";
			}
			else
			{
				price.text = nPrice + "点券";
			}
			soldOut.SetActive(package.soldOut);
		}

		private void OnEnable()
		{
			// Listening only while enabled means a hidden card gets no shop_theme_addition events,
			// and OnDisable removes the handler again.
			EventCenter.Listen("shop_theme_addition", OnEvtShopThemeAddition);
		}

		private void OnDisable()
		{
			EventCenter.Ignore("shop_theme_addition", OnEvtShopThemeAddition);
		}

		private void OnEvtShopThemeAddition(object[] arr)
		{
			// arr[0] is cast without a check, so this event must be triggered with a
			// MsgShopThemeAddition as its first argument.
			MsgShopThemeAddition msg = (MsgShopThemeAddition)arr[0];
			if (msg.items.ContainsKey(prodId))
			{
				MsgShopThemeAddition.Item item = msg.items[prodId];
				Image icon = themeAddition.transform.Find("icon").GetComponent<Image>();
				Text count = themeAddition.transform.Find("count").GetComponent<Text>();
				icon.sprite = Asset.LoadSprite("atlas_icon", item.itemIcon);
				count.text = item.itemCount;
				// Both badges are turned on here regardless of package.addition, and ShiftAddition
				// then alternates them in the same area.
				artifactAddition.SetActive(true);
				themeAddition.SetActive(true);
				themeAddition.transform.localPosition = new Vector2(-56, -70);
				ShiftAddition();
			}
		}

		/// <summary>
		/// Both loops last 5 s and change at the same moments. At 2 s the artifact badge slides
		/// from y 11 to 60 while the theme badge rises from -70 to -8. At 2.5 s the artifact badge
		/// jumps to -50. At 4.5 s the artifact badge rises to 11 while the theme badge moves to 50,
		/// and the theme badge then snaps back to -70 as the next cycle starts.
		/// </summary>
		void ShiftAddition()
		{
			// Stopping existing actions first keeps a repeated event from stacking a second loop
			// on the same object.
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
				GAction.MoveTo(0.5f, new Vector2(-56f, -8f)),
				GAction.DelayTime(2f),
				GAction.MoveTo(0.5f, new Vector2(-56f, 50f))
			)));
		}

		public void OnSoldOut()
		{
			// Lifetime-limited packages get one sold-out message and every other limit type gets
			// the second.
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
			// nPrice is 0 only when package.price is 0, and the free claim goes to the server
			// without a confirmation dialog.
			if (nPrice == 0)
			{
				NetSender.SendFishMsg("game", "gift_store_free_get", "productId", prodId);
			}
			else
			{
				// With too few conch, or for this one product id while Store.inst.bought1Gift is
				// false, certified players buy through StoreEx and uncertified players get the
				// top-up prompt that runs ShowConch on confirm. Otherwise a dialog showing nPrice
				// runs DoOrderTransaction on confirm.
				if (HandlerPlayerProperty.inst.conch < nPrice || (prodId == "TY28TEXGIFTSTORE12209" && !Store.inst.bought1Gift))
				{
					if (Certificate.inst.isCertification)
					{
						StoreEx.inst.Buy(prodId, "", "礼包", nPrice);
					}
					else
					{
						MessageBox.Inst.Show(ShowConch, null, "点券不足，请充值");
					}
				}
				else
				{
					MessageBox.Inst.Show(DoOrderTransaction, null, string.Format(Config.Str("string_xiaohaodianquanduanhuanlibao"), nPrice));
				}
			}
		}

		private void ShowConch()
		{
			// Switches the shop to its conch tab, then also raises the certification tip with
			// argument 2 when the player is not certified.
			EventCenter.Trigger("shop_change_tab", "conch");
			if (!Certificate.inst.isCertification)
			{
				EventCenter.Trigger("certification_tip", 2);
			}
		}

		private void DoOrderTransaction()
		{
			NetSender.OrderTransaction(prodId);
		}

		void SetIcon(string _icon)
		{
			// The icon is looked up in atlas_icon first, and atlas_gift is tried only when that
			// returns null.
			Sprite s = Asset.LoadSprite("atlas_icon", _icon);
			if (s == null)
			{
				s = Asset.LoadSprite("atlas_gift", _icon);
			}
			icon.sprite = s;
			icon.SetNativeSize();
		}

		void CheckArtifactAddtin(MsgNewGiftStore.Package package)
		{
			if (package.addition > 0)
			{
				artifactAddition.SetActive(true);
				Text artifactAdditionValue = artifactAddition.transform.Find("value").GetComponent<Text>();
				artifactAdditionValue.text = Utils.MoneyFormat(package.addition, 7);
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
				return;
			}
			tips.SetActive(true);
			tipsTxt.text = Config.Str(_tips);
			// Both arrows are shown only for tipsType 2 and hidden for any other value.
			arrow1.SetActive(tipsType == 2);
			arrow2.SetActive(tipsType == 2);
		}

		void SetItems(MsgNewGiftStore.Package package)
		{
			// Layout depends on item count. One item uses the middle slot. Two use the outer slots
			// pulled in to x ±30. Three or more fill all slots with the outer ones at ±60 and
			// ignore items past the third. Zero hides every slot.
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
				item1.transform.localPosition = new Vector2(-30, 0);
				item3.transform.localPosition = new Vector2(30, 0);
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
				item1.transform.localPosition = new Vector2(-60, 0);
				item3.transform.localPosition = new Vector2(60, 0);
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
		/// Cancelling first means a second call replaces the running tick instead of adding another
		/// one.
		/// </summary>
		void SetCountdown(int _seconds)
		{
			// Any running tick is cancelled first, so calling this again never stacks two
			// repeating invokes nor leaves the old one running.
			CancelInvoke("_OnCountdown");
			// Zero or negative input only hides the label. Otherwise the first tick fires one
			// second later and repeats every second.
			if (_seconds <= 0)
			{
				countdown.gameObject.SetActive(false);
				return;
			}

			seconds = _seconds;
			countdown.gameObject.SetActive(true);
			countdown.text = _FormatSeconds(_seconds);
			InvokeRepeating("_OnCountdown", 1, 1);
		}

		void _OnCountdown()
		{
			// When the count reaches zero the label hides, the card is marked sold out and the
			// repeating tick stops.
			seconds--;
			if (seconds <= 0)
			{
				countdown.gameObject.SetActive(false);
				soldOut.SetActive(true);
				CancelInvoke("_OnCountdown");
				return;
			}
			countdown.text = _FormatSeconds(seconds);
		}

		/// <summary>
		/// Example: 3725 seconds gives hour 1, minute 2 and second 5, passed in that order to the
		/// localized format string.
		/// </summary>
		string _FormatSeconds(int seconds)
		{
			var hour = seconds / 3600;
			seconds %= 3600;
			var minute = seconds / 60;
			seconds %= 60;
			return string.Format(Config.Str("string_libaoshuaxin"), hour, minute, seconds);
		}
	}
}
