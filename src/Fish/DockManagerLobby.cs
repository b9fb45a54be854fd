/*
 * Attaches the lobby's dock components, and skips the help dock when Global.disableCSButton is
 * set. One event can hide or show every left-side dock at once. Its listener is registered in Init
 * before base.Init and removed in Release before base.Release.
 */
using UnityEngine;

namespace Fish
{
	public class DockManagerLobby : DockManager
	{
		protected override void Init()
		{
			gameObject.AddComponent<DockArena> ();
			gameObject.AddComponent<Dock3DayGift> ();
			gameObject.AddComponent<DockDole> ();
            gameObject.AddComponent<DockCert>();
            gameObject.AddComponent<DockFestivalCheckIn>();
			gameObject.AddComponent<DockGrowthGift> ();
			gameObject.AddComponent<DockLuckyStrike> ();
			gameObject.AddComponent<DockHuntShark> ();
			gameObject.AddComponent<DockMagicBox> ();
			gameObject.AddComponent<DockMonster> ();
			gameObject.AddComponent<DockPearlGift> ();
            gameObject.AddComponent<DockMonopolyLobby>();
			if (!Global.disableCSButton) {
				gameObject.AddComponent<DockHelp> ();
			}
			gameObject.AddComponent<DockCharge> ();
			gameObject.AddComponent<DockNewerGift> ();
			gameObject.AddComponent<DockMember> ();
			gameObject.AddComponent<DockArtifact> ();
			gameObject.AddComponent<DockLobbyAchievement> ();
			gameObject.AddComponent<DockBenefit> ();

			EventCenter.Listen("evt_show_lobby_left_menu", OnEventLobbyLeftMenu);

			base.Init();
		}

		protected override void Release()
		{
			EventCenter.Ignore("evt_show_lobby_left_menu", OnEventLobbyLeftMenu);

			base.Release();
		}

		private void OnEventLobbyLeftMenu(object[] arr)
		{
			// The event's first argument must be a boxed bool: true hides every entry in left, and
			// false shows them all. A missing or non-bool argument makes this line throw.
			bool isHidden = (bool)arr[0];
			int length = left.Length;
			for (int i = 0; i < length; i++)
			{
				left[i].gameObject.SetActive(!isHidden);
			}
		}

	}
}
