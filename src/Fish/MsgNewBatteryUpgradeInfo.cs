/*
 * Builds one MsgWeaponCrg per entry of "new_batterys", taking its level and costs from the same
 * index of "upgraded_levels" and "consumes", then records the selected battery and level from the
 * first pair of "cur_battery".
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewBatteryUpgradeInfo : MsgBase
	{
		
		public int curCrgId;
		
		public int selLevel;
		
		public List<MsgWeaponCrg> list = new List<MsgWeaponCrg>();
		
		
		public MsgNewBatteryUpgradeInfo(JObject jobj)
		{
   			JObject ret = (JObject)jobj["result"]["ret"];
		    JArray batterys = (JArray)ret["new_batterys"];
		    JArray upgradeds = (JArray)ret["upgraded_levels"];
		    JArray consumes = (JArray)ret["consumes"];
		    for (int i = 0; i < batterys.Count; i++)
		    {
		    	var item = new MsgWeaponCrg();
		    	item.crgId = (int)batterys[i];
		    	item.curLevel = (int)upgradeds[i];
		    	bool isFound = false;
		    	// Only the first key of each consumes object is read: it names the consume item,
		    	// and its array gives the per-level costs.
		    	foreach(var i2 in (JObject)consumes[i])
		    	{
                    item.consumeItemId = Config.GetItemId(i2.Key);
                    JArray wcArr = (JArray)i2.Value;
		    		for (int j = 0; j < wcArr.Count; j++)
		    		{
		    			item.consumes.Add((int)wcArr[j]);
		    		}
		    		isFound = true;
		    		break;
		    	}
		    	
		    	// maxLevel is one more than the cost count, so 3 costs give maxLevel 4; an empty
		    	// object or an empty cost array gives 1.
		    	item.maxLevel = isFound ? item.consumes.Count+1 : 1;
		    	list.Add(item);
		    }
			foreach (var kv in (JObject)ret["cur_battery"])
			{
				curCrgId = int.Parse(kv.Key);
				selLevel = (int)kv.Value;
				break;
			}
		}
	}
}
