/*
 * Static lobby settings; SetActivity replaces the activity list and fires show_right_node only
 * when the message list is not null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fish
{
	public class Hall
	{
		public static string pearl_res = "peal";
		public static string notice_url = "";
		public static bool show_troy = false;
		public static List<string> activities = new List<string>();

		public static void SetActivity(MsgNewActivityUpdate msg)
		{
			if (msg.openNewAct != null)
			{
				activities = msg.openNewAct;
				EventCenter.Trigger("show_right_node");
			}
		}
	}
}
