/*
 * Shows the monster dock while the "bignian2018" activity is listed and hides it when an update
 * drops that activity. The position is LeftNext during play and Right in the lobby. The update
 * listener stays registered from Start until the object is destroyed, even while the component is
 * disabled.
 */
using System;
using UnityEngine;
using Logger = Debugger.Logger;

namespace Fish
{
	public class DockMonster : Dock
	{
		public DockMonster() : base("ui_lobby", "btnMonster", Position.Right, 9, false) {
		}
		// Use this for initialization
		void Start ()
		{
			if (Game.playing)
				pos = Position.LeftNext;
			else
				pos = Position.Right;
			
			if (Hall.activities.Contains("bignian2018"))
			{
				Show();
			}

			EventCenter.Listen("evt_new_activity_update", OnEvtNewActivityUpdate);
		}

		void OnDestroy()
		{
			EventCenter.Ignore("evt_new_activity_update", OnEvtNewActivityUpdate);
		}

		void OnEvtNewActivityUpdate(object[] arr)
		{
			if (Hall.activities.Contains("bignian2018"))
			{
				Show();
			}
			else
			{
				Hide();				
			}
		}

	}
}
