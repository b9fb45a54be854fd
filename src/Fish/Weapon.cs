using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The local player's cannons (new battery system): which cannon and tier are equipped, the
    /// unlocked cannons with their upgrade tracks, and the rare cannons owned. Also bound to Lua
    /// (Fish_WeaponWrap).
    /// </summary>
    public class Weapon
    {
        public static Weapon inst = new Weapon();

        public static Weapon Inst
        {
            get { return inst; }
        }

        /// <summary>Display order of all cannons, unlocked ones first.</summary>
        public static List<int> allGunList = new List<int>();
        public static List<int> rareGunLists = new List<int>();
        /// <summary>Rare cannon id (as a string) to its level.</summary>
        public static Dictionary<string, int> rareGunDict = new Dictionary<string, int>();

        public List<MsgWeaponCrg> unlockGunList = new List<MsgWeaponCrg>();
        /// <summary>The equipped cannon.</summary>
        public int gunCrgId;
        /// <summary>The equipped tier, which may be below the cannon's highest owned tier.</summary>
        public int gunLevel;
        public bool isShowForgeGuide;

        public void SetWeaponData(MsgGameData msg)
        {
            MsgGameData.GData gdata = msg.gdata;
            gunCrgId = gdata.gunCrgId;
            gunLevel = gdata.gunLevel;
            if (gdata.rareGunLists != null)
                rareGunLists = gdata.rareGunLists;
            if (gdata.rareGunDict != null)
                rareGunDict = gdata.rareGunDict;
        }

        public bool IsUnlocked(int crgId)
        {
            return GetWeaponCrg(crgId) != null;
        }

        /// <summary>
        /// The upgrade track of an unlocked cannon, or null.
        /// </summary>
        public MsgWeaponCrg GetWeaponCrg(int crgId)
        {
            if (unlockGunList == null)
                return null;
            return unlockGunList.Find(w => w.crgId == crgId);
        }

        /// <summary>
        /// A cannon was upgraded: its highest owned tier is now level.
        /// </summary>
        public void UpdateWeaponCrgLevel(int crgId, int level)
        {
            MsgWeaponCrg crg = GetWeaponCrg(crgId);
            if (crg != null)
                crg.curLevel = level;
        }

        /// <summary>
        /// Equips a cannon at a tier.
        /// </summary>
        public void ChangeWeaponCrgLevel(int crgId, int level)
        {
            gunCrgId = crgId;
            gunLevel = level;
        }

        /// <summary>
        /// Equips a cannon at its highest owned tier (tier 1 when its track is unknown).
        /// </summary>
        public void ChangeWeaponCrg(int crgId)
        {
            MsgWeaponCrg crg = GetWeaponCrg(crgId);
            ChangeWeaponCrgLevel(crgId, crg != null ? crg.curLevel : 1);
        }
    }
}
