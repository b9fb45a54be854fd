/*
 * A static holder of the Monopoly board state with no logic. Every field is shared by all code for
 * the whole run. The lists start empty, while move_list and dailyRewardItem start null. Nothing
 * here resets the values, so old state stays until something overwrites it.
 */
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Monopoly board state: the spin bar, the board (ten cells a row), the chess position and
    /// mission, the last roll and the daily task reward.
    /// </summary>
    public static class MonopolyData
    {
        public static int spinBarValue;
        public static int spinBarTotal;
        public static int spinLeft;

        public static int chessIndex;
        public static int missionId;
        public static List<MonoPolyRewardItem> finalRewards = new List<MonoPolyRewardItem>();
        public static List<List<MonoPolyRewardItem>> mission_rewards = new List<List<MonoPolyRewardItem>>();
        public static List<int> pointers = new List<int>();
        public static Dictionary<int, int> transfers = new Dictionary<int, int>();
        public static List<List<MonoPolyRewardItem>> rewards = new List<List<MonoPolyRewardItem>>();
        public static int finalPos;
        public static int row;
        public static float addition;
        public static int activityLeftSecond;

        /// <summary>
        /// spin_num, move_list and move_rewards together describe the most recent roll.
        /// </summary>
        public static int spin_num;
        public static int[] move_list;
        public static List<List<MonoPolyRewardItem>> move_rewards = new List<List<MonoPolyRewardItem>>();

        public static int dailyRewardDayUseCount;
        public static int dailyRewardTotalCount;
        public static bool alreadyGet;
        public static MonoPolyRewardItem dailyRewardItem;
        public static int dailyRewardLeftSeconds;
        public static int dailyTaskId;
    }
}
