/*
 * A plain shared holder of pirate-hunt state with no logic. Every field is public and reached
 * through the single inst, so whatever writes it and whatever reads it see the same values. The
 * lists start empty rather than null, while dailyRewardItem starts null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Pirate hunt (corsair): the map and position, the last move and attack, the pirate fight,
    /// the daily reward and the hunting item counts.
    /// </summary>
    public class GameCorsairData
    {
        public static GameCorsairData inst = new GameCorsairData();

        public int level;
        public int mission;
        public int pos;
        public int prePos;
        public int nextPos;
        public int score;
        public List<int> map = new List<int>();
        public long totalGain;
        public List<long> levelGains = new List<long>();
        /// <summary>
        /// leftSeconds, huntingLeftSeconds and dailyRewardLeftSeconds are three separate countdown
        /// fields, one for each group.
        /// </summary>
        public int leftSeconds;

        public int moveType;
        public Vector2 dir;
        public List<MsgCommonItem> rewardItems = new List<MsgCommonItem>();

        public int attackType;
        public bool isDouble;
        public int hitValue;

        /// <summary>
        /// This group holds the pirate fight: its blood totals, hit count, round and its own reward
        /// list.
        /// </summary>
        public bool isOver;
        public long totalBlood;
        public long leftBlood;
        public long startTs;
        public int huntingLeftSeconds;
        public int hitTimes;
        public int type;
        public int round;
        public List<MsgCommonItem> pirateRewardItems = new List<MsgCommonItem>();

        public int dailyRewardDayUseCount;
        public int dailyRewardTotalCount;
        public bool alreadyGet;
        public int dailyRewardLeftSeconds;
        public MsgCommonItem dailyRewardItem;

        public int itemCount;
        public int itemTotalCount;
        public int fishId;
        public bool isShowTip;
        public bool isGetItem;
    }
}
