/*
 * Per-match player state: skill toggles, the last fire point in UI space, and frozenBgnTime, taken
 * from the table's frozen time or 0 in single mode.
 */
using MotionFramework.Resource;
using UnityEngine;

namespace Fish {
	public class Play {
		public bool isSkillFrozen = false;
		public bool isSkillAuto = false;
		public bool isSkillLock = false;
		public bool isSkillFury = false;
		public bool isSkillLaser = false;
		public bool isSkillDrill = false;

		public Vector2 lastFirePtUI = Vector2.zero;
		public double frozenBgnTime = 0;

		public Play(MsgTableInfo tableInfo) {
			this.frozenBgnTime = tableInfo.frozenTime;
		}

		public Play() {
			this.frozenBgnTime = 0;
		}
	}
}
