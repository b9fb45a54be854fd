/*
 * Dock button "vip_btn" from "ui_lobby", placed at Position.Left with base arguments 9 and true.
 */
using UnityEngine;

namespace Fish
{
	public class DockVip : Dock
	{
		public DockVip() : base("ui_lobby", "vip_btn", Position.Left, 9, true) {
		}
	}
}
