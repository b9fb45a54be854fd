/*
 * Runs the pearl-gift dock. In the lobby it shows while "peal_present_gift" is listed and counts
 * PearlGiftData.lobbyCountDown down once per second. During play it shows only when the in-game
 * dock event arrives with isShowDock set. Init also serves as the new-activity listener, which is
 * why it takes params.
 */
using UnityEngine;
using System;

namespace Fish{
	public class DockPearlGift : Dock {
		public DockPearlGift() : base("ui_lobby", "btnPearlGift", Position.Left, 10, false) {
		}

		/// <summary>
		/// True only after Init has run outside play; countdown ticks do nothing while it is false.
		/// </summary>
		bool isLobbyScene = false;

		void Start()
		{
			Init();
		}

		void Init(params object[] arr)
		{
			if(Game.playing)
			{
				isLobbyScene = false;
				return;
			}
			pos = Position.Left;
			if(Hall.activities.Contains("peal_present_gift"))
			{
				Show();
			    NetSender.SendFishMsg("game", "peal_present_notice");
			}
			isLobbyScene = true;
		}

		void OnEnable()
		{
			EventCenter.Listen("ZHENZHU_LOBBY_TIME", LobbyCountdown);
			EventCenter.Listen("evt_new_activity_update", Init);
			EventCenter.Listen("ZHENZHU_UPDATE_DOCK", ShowInGame);
		}

		void ShowInGame(params object[] arr)
		{
			if (Game.playing && PearlGiftData.inst.isShowDock)
				Show();
		}

		void OnDisable()
		{
			CancelInvoke("TickOneSecond");
			EventCenter.Ignore("ZHENZHU_LOBBY_TIME", LobbyCountdown);
			EventCenter.Ignore("evt_new_activity_update", Init);
			EventCenter.Ignore("ZHENZHU_UPDATE_DOCK", ShowInGame);
		}

		void LobbyCountdown(params object[] arr)
		{
			CancelInvoke("TickOneSecond");
			// Any earlier repeat is cancelled first so that repeated time events never stack, and
			// the first tick runs at once.
			InvokeRepeating("TickOneSecond", 0, 1);
		}

		void TickOneSecond()
		{

			if(isLobbyScene)
			{
				// With the dock visible and a count of 2, the ticks go 2 to 1 and 1 to 0, and the
				// third tick hides the dock, asks for fresh activity data and fires
				// evt_pearl_cd_zero. A hidden dock keeps counting down.
				if(visible && PearlGiftData.inst.lobbyCountDown <= 0)
				{
					CancelInvoke("TickOneSecond");
					Hide();
					NetSender.UpdateLotteryTypes();
					NetSender.SendFishMsg("game", "new_activity");
					EventCenter.Trigger("evt_pearl_cd_zero");
				}
				else
				{
					PearlGiftData.inst.lobbyCountDown--;
				}
			}
		}
	}
}
