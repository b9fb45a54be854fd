using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Fish
{
	/// <summary>
	/// Cannon upgrade track. consumes[k] is the cost to go from level k+1 to level k+2.
	/// </summary>
	public class MsgWeaponCrg
	{
		public int crgId;

		public int maxLevel;

		public int curLevel;

		public int consumeItemId;
				
		/// <summary>
		/// Gives 0 at max level or out of range. For example, curLevel 2, maxLevel 4 and consumes
		/// [10, 20, 30] give 20.
		/// </summary>
		public int nextLevelConsume => HasNextLevel ? consumes[curLevel - 1] : 0;

		/// <summary>Below max level, with a cost listed for the current level.</summary>
		bool HasNextLevel => curLevel >= 1 && curLevel < maxLevel && curLevel <= consumes.Count;
		
		public bool CheckConsume()
		{
			BagItemInfo info = Bag.inst.GetItemInfoById(consumeItemId);
			if(info == null)
				return false;
			// At max level there is nothing to consume, and this gives false.
			return HasNextLevel && info.count >= consumes[curLevel-1];
		}
		
		public List<int> consumes = new List<int>();
    }
}
