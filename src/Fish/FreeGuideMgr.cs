using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The free guide of newbie tables: game modules (the DockFree* docks) unlock one by one as
    /// the player's fire count reaches the count the server gives for each
    /// (gdata room_user_guide_steps). A module without a count is always unlocked.
    /// </summary>
    public class FreeGuideMgr
    {
        public static FreeGuideMgr inst = new FreeGuideMgr();

        private readonly Dictionary<string, int> unlockFireCounts = new Dictionary<string, int>();
        /// <summary>Modules unlocked at this table and not yet shown with their unlock effect.</summary>
        private readonly HashSet<string> firstUnlocked = new HashSet<string>();
        private readonly HashSet<string> locked = new HashSet<string>();

        /// <summary>
        /// The online-time gift belongs to the newbie tables.
        /// </summary>
        public static bool IsValidOnlineGift()
        {
            return Game.isNewbiePlayer;
        }

        public void SetGameData(MsgGameData msg)
        {
            MsgGameData.GData gdata = msg.gdata;
            unlockFireCounts["DockFreeNewbieTask"] = gdata.DockFreeNewbieTaskFireCount;
            unlockFireCounts["DockFreePearlGift"] = gdata.DockFreePearlGiftFireCount;
            unlockFireCounts["DockFreeAchievement"] = gdata.DockFreeAchievementFireCount;
            unlockFireCounts["DockFreeSeason"] = gdata.DockFreeSeasonFireCount;
            unlockFireCounts["DockFreeAutoFire"] = gdata.DockFreeAutoFireFireCount;
        }

        /// <summary>
        /// Called when the game docks are built: notes which modules are still locked.
        /// </summary>
        public void Initialize()
        {
            locked.Clear();
            firstUnlocked.Clear();
            foreach (var name in unlockFireCounts.Keys)
            {
                if (!IsUnlockGameModule(name))
                    locked.Add(name);
            }
        }

        public void Release()
        {
            locked.Clear();
            firstUnlocked.Clear();
        }

        public bool IsUnlockGameModule(string name)
        {
            int count;
            if (!unlockFireCounts.TryGetValue(name, out count))
                return true;
            return Game.fireCount >= count;
        }

        /// <summary>
        /// The modules locked at Initialize that the fire count has now reached; each is returned
        /// once and remembered for RemoveAndCheckFirstUnlock.
        /// </summary>
        public List<string> CheckNewUnlocks()
        {
            List<string> unlocked = new List<string>();
            foreach (var name in locked)
            {
                if (IsUnlockGameModule(name))
                    unlocked.Add(name);
            }
            foreach (var name in unlocked)
            {
                locked.Remove(name);
                firstUnlocked.Add(name);
            }
            return unlocked;
        }

        /// <summary>
        /// True once for a module that unlocked at this table, so its unlock effect plays once.
        /// </summary>
        public bool RemoveAndCheckFirstUnlock(string name)
        {
            return firstUnlocked.Remove(name);
        }
    }
}
