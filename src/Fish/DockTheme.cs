/*
 * Shows the theme dock at start when the "theme_task" activity is listed.
 */
using System;
using UnityEngine;
using Logger = Debugger.Logger;

namespace Fish
{
	public class DockTheme : Dock
	{
		public DockTheme() : base("ui_lobby", "btnTheme", Position.Left, 9, false) {
		}
		// Use this for initialization
		void Start ()
		{
			if (Hall.activities.Contains("theme_task"))
			{
				Show();
			}
		}

	}
}
