/*
 * Shows the online-gift dock at start when the gift is valid and the guide has unlocked the
 * "DockOnlineGift" module, or later when a free-guide event names that module; events naming other
 * modules are ignored. The gift-over event hides the dock, and both listeners exist only while the
 * component is enabled.
 */
using Logger = Debugger.Logger;

namespace Fish
{
	public class DockOnlineGift : Dock
	{
		public DockOnlineGift() : base("ui_dock", "btnOnlineGift", Position.RightNext, 9, false) {
		}

		void Start()
		{
			if(FreeGuideMgr.IsValidOnlineGift() && FreeGuideMgr.inst.IsUnlockGameModule("DockOnlineGift")){
				Show();
			}
		}

		void OnEnable()
		{
			EventCenter.Listen("evt_show_free_guide", OnEventShowFreeGuide);
			EventCenter.Listen("evt_online_gift_over", OnHandleOnlineGiftOverEvnet);
		}

		void OnDisable()
		{
			EventCenter.Ignore("evt_show_free_guide", OnEventShowFreeGuide);
			EventCenter.Ignore("evt_online_gift_over", OnHandleOnlineGiftOverEvnet);
		}

		void OnEventShowFreeGuide(object[] arr)
		{
			if((string)arr[0] != "DockOnlineGift")
				return;
			Show();
		}


		void OnHandleOnlineGiftOverEvnet(object[] arr)
		{
			Hide();
		}

	}
}
