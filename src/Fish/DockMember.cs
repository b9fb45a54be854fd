/*
 * Dock button "member_btn" from "ui_shop", placed at Position.Top with base arguments 9 and true.
 */
using UnityEngine;

namespace Fish
{
	public class DockMember : Dock
	{
		public DockMember() : base("ui_shop", "member_btn", Position.Top, 9, true) {
		}
	}
}
