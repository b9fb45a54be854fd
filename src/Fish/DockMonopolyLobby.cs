/*
 * Shows the monopoly dock on the lobby's left side when the activity list contains "monopoly", and
 * hides it when the activity ends. The listeners exist only while the component is enabled, and a
 * new-activity update reruns the same check that Start makes.
 */
using System;
using UnityEngine;
using Logger = Debugger.Logger;




namespace Fish
{   
	public class DockMonopolyLobby : Dock
    {
        public DockMonopolyLobby() : base ("ui_lobby", "btnMonopolyLobby", Position.Left, 10, false){
        }
        
		void OnEnable()
        {
            EventCenter.Listen("monopoly_activity_over", OnEventActivityOver);
            EventCenter.Listen("evt_new_activity_update", OnEventMinigameRefresh);
		}

		void OnDisable()
		{
            EventCenter.Ignore("monopoly_activity_over", OnEventActivityOver);
			EventCenter.Ignore("evt_new_activity_update", OnEventMinigameRefresh);
		}

		// Use this for initialization
		void Start ()
		{
			Init();
		}

        void Init()
        {
            // Nothing happens during play, or when the current weapon's multiple is below 3000.
            // This check can show the dock but never hides one already shown.
            if(!Game.playing)
            {
                if (Config.GetWeapon(Me.weaponId).multiple < 3000)
                {
                    return;
                }
                pos = Position.Left;
                if(Hall.activities.Contains("monopoly"))
                {
                    Show();
                }
            }
        }

        void OnEventActivityOver(params object[] arr)
        {
            Hide();
            // After hiding, it asks the server to refresh the lottery types and the activity list.
            NetSender.UpdateLotteryTypes();
			NetSender.SendFishMsg("game", "new_activity");
		}

		void OnEventMinigameRefresh(object[] arr)
		{
			Init();
		}
	}
}
