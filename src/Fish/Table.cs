/*
 * Table limits: minimum gun multiple and its gold cost from Config.
 */
namespace Fish {
	public class Table {
		public int minMultiple;
		public int minCostGold;

		public Table(MsgTableInfo tableInfo){
			minMultiple = tableInfo.minGunLevel;
			minCostGold = Config.GetWeaponCost (minMultiple);
		}
	}
}
