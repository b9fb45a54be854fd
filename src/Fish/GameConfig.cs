/*
 * Singleton holding VIP and unlockable gun configuration exactly as callers hand it in.
 */
using System.Collections.Generic;

namespace Fish
{
    public class GameConfig
    {
        public static GameConfig inst = new GameConfig();

        /// <summary>
        /// VIP和充值项对应的表
        /// </summary>
        public Dictionary<int, string> vipConfig;
        /// <summary>
        /// 玩家可以解锁的主炮
        /// </summary>
        public List<int> gunConfig;

        public void SetGameVipConfig(Dictionary<int, string> config)
        {
            vipConfig = config;
        }

        public void SetGameGunConfig(List<int> config)
        {
            gunConfig = config;
            if (gunConfig != null)
            {
                // Sorts ascending in place, so the caller's list is reordered too; a null list is
                // stored without sorting.
                gunConfig.Sort((a, b) => {
                    return a - b;
                });
            }
        }
    }
}
