/*
 * Chooses which newer-shop window to open through a small state pattern: the manager holds the
 * current NewerShopState and forwards ShowNextWindow to it. NewerFirstChargeBuy opens the
 * first-charge popup until ShopData reports that purchase, and then switches the manager to
 * NewerGiftBuy and asks again. NewerGiftBuy opens the gift popup unless fewer than three gift
 * entries exist or the first three have all been bought, in which case it opens the shop on tab 1.
 */
namespace Fish
{
	/// <summary>
	/// 打开新手商城的状态管理
	/// </summary>
	public class NewerShopStateManager
	{
		/// <summary>
		/// Must be set through SetState before ShowNextWindow, which calls through it without a
		/// null check.
		/// </summary>
		public NewerShopState state;

		public void SetState(NewerShopState _state)
		{
			state = _state;
		}

		public void ShowNextWindow()
		{
			state.ShowNextWindow(this);
		}
	}


	/// <summary>
	/// 打开新手商城的状态基类
	/// </summary>
	public abstract class NewerShopState
	{
		public virtual void ShowNextWindow(NewerShopStateManager sm) { }
	}


	/// <summary>
	/// 没有购买过首充
	/// </summary>
	public class NewerFirstChargeBuy : NewerShopState
	{
		public override void ShowNextWindow(NewerShopStateManager sm)
		{
			base.ShowNextWindow(sm);
			if (ShopData.inst.isBuyNewerFirstCharge == true)
			{
				sm.SetState(new NewerGiftBuy());
				sm.ShowNextWindow();
			}
			else
			{
				UIPopup.Load("ui_shop_newer", "charge", false);
			}
		}
	}


	/// <summary>
	/// 没购买过礼包
	/// </summary>
	public class NewerGiftBuy : NewerShopState
	{
		public override void ShowNextWindow(NewerShopStateManager sm)
		{
			base.ShowNextWindow(sm);
			if (ShopData.inst.newRechargeGiftInfos == null || ShopData.inst.newRechargeGiftInfos.Count < 3)
			{
				NewerShop window = UIPopup.Load<NewerShop>("ui_shop_newer", "newer_shop", false);
				if (window != null)
				{
					window.OnBtnTab(1);
				}
				return;
			}

			if (ShopData.inst.newRechargeGiftInfos[0].buy_count > 0
				&& ShopData.inst.newRechargeGiftInfos[1].buy_count > 0
				&& ShopData.inst.newRechargeGiftInfos[2].buy_count > 0)
			{
				NewerShop window = UIPopup.Load<NewerShop>("ui_shop_newer", "newer_shop", false);
				if (window != null)
				{
					window.OnBtnTab(1);
				}
			}
			else
			{
				UIPopup.Load("ui_shop_newer", "newer_gift", false);
			}
		}
	}
}
