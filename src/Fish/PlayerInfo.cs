/*
 * One seated player's data built from a table message, plus WeaponInfo, which derives a weapon's
 * multiple, cost, cooldown and next-unlock details from Config. ChangeData applies partial server
 * updates in which -1 means unchanged.
 */
using System.Collections.Generic;

namespace Fish {
	public class PlayerInfo {
		/// <summary>
		/// Change fills every field, so the defaults here are overwritten as soon as the
		/// constructor runs.
		/// </summary>
		public class WeaponInfo {
			public static int minWeaponId = 2101;
			public static int maxWeaponId = 2149;
			public int weaponId = 2101;
			public int multiple = 1;
			public int costGold = 1;
			public float interval = 0.25f;

			public int unlock_weaponId = minWeaponId;
			public int unlock_multiple = 2;
			public int unlock_spendDmd = 2;
			public int unlock_recvGold = 100;

			public WeaponInfo(int weaponId) {
				this.weaponId = weaponId;
				this.Change (weaponId);
			}

			public void Change(int weaponId) {
				// Requires a Config entry for weaponId, since curConfig's fields are read
				// directly.
				Config.Weapon curConfig = Config.GetWeapon(weaponId);
				this.weaponId = weaponId;
				multiple = curConfig.multiple;
				costGold = curConfig.weaponCost;
				interval = curConfig.cooldown;

				// With an unlock entry, the next weapon's id, cost and award are copied, plus its
				// multiple when that weapon has a config; otherwise unlock_multiple keeps its
				// earlier value. Without an entry all four unlock fields become 0.
				Config.WeaponUnlock unlockConfig = Config.GetWeaponUnlock(weaponId);
				if(unlockConfig != null){
					unlock_weaponId = unlockConfig.nextWeaponId;
					unlock_spendDmd = unlockConfig.unlockCost;
					unlock_recvGold = unlockConfig.unlockAward;
					Config.Weapon unlockWeaponConfig = Config.GetWeapon(unlock_weaponId);
					if (unlockWeaponConfig != null)
						unlock_multiple = unlockWeaponConfig.multiple;
				}
				else{
					unlock_weaponId = 0;
					unlock_multiple = 0;
					unlock_spendDmd = 0;
					unlock_recvGold = 0;
				}
			}
		}

		public long userId;
		public string name;
		public long gold;
		public long diamond;
		public int seatId;
		public int level;
		public int charm;
		public string purl;
		public int sex;
		public int vipLv;
		public int leftBullet;
		public int score;
		public List<int> dailyTask;
		public int cannonId;
		public int cannonLevel;
		public WeaponInfo curWeapon;
		public WeaponInfo maxWeapon;
		public int lockFishId;
		public bool isFury;
		public int laserSkillId;
		public bool isDrill;
		public int dressWing;
		public MsgTableInfo.Player.WingInfo wingInfo;
		public Dictionary<string, int> rareGunDict;

        public bool isRobot = false;

		public PlayerInfo() {}

		public PlayerInfo(MsgTableInfo.Player info) {
			userId      = info.uid;
			name        = info.nm;
			gold        = info.chip;
			diamond     = info.dmd;
			seatId      = info.sid;
			level       = info.uLv;
			charm       = info.charm;
			purl        = info.purl;
			sex         = info.sex;
			vipLv       = info.vipLv;
			cannonId    = info.crgId;
			cannonLevel = info.crgLevel;
			// Current and maximum weapons each get their own WeaponInfo, built from gLvNow and
			// gLv.
			curWeapon   = new WeaponInfo(info.gLvNow);
			maxWeapon   = new WeaponInfo(info.gLv);
            // -1 means not sent, leaving the default 0; an empty dailyTask list leaves that field
            // null.
            if (info.leftBullet != -1)
				leftBullet = info.leftBullet;
			if (info.score != -1)
				score = info.score;
			if (info.dailyTask.Count > 0)
				dailyTask = info.dailyTask;
			dressWing = info.dressWing;
			wingInfo = info.wingInfo;
			rareGunDict = info.rareGunDict;
		}

		public void ChangeData(MsgChg.Ud userdata) {
			// Only gold and diamond changes fire events, each with the user id and new value;
			// charm changes silently.
			if(userdata.chip != -1) {
				this.gold = userdata.chip;
				EventCenter.Trigger("gold_info_change", new object[]{userId, gold});
			}
			if(userdata.diamond != -1) {
				this.diamond = userdata.diamond;
				EventCenter.Trigger("diamond_info_change", new object[]{userId, diamond});
			}
			if(userdata.charm != -1) {
				this.charm = userdata.charm;
			}
		}
	}
}
