/*
 * Copies the action string, the game id and every name in the "openNewAct" array from an activity
 * update, keeping the array's order; the array is read with no null check, so it has to be
 * present.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewActivityUpdate : MsgBase
	{
		public string action;
		
		public int gameId;
		
		public List<string> openNewAct = new List<string>();
		
		public MsgNewActivityUpdate(JObject obj)
		{
			JObject result = (JObject)obj.GetValue("result");
			action = String(result, "action", "");
			gameId = Int(result, "gameId", 0);

			JArray arr = (JArray)result.GetValue("openNewAct");
            for (int i = 0; i < arr.Count; i++)
            {
                string act = (string)arr[i];
                openNewAct.Add(act);
            }
		}
	}
}
