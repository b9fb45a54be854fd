namespace Fish
{
    /// <summary>
    /// The bonus-fish lottery: bonus fish caught and the points pool. The pool decides the grade
    /// (1..7) the player may draw at; each grade needs its own pool size from the lottery config.
    /// </summary>
    public class Lottery
    {
        public static Lottery inst = new Lottery();

        public const int maxGrade = 7;

        /// <summary>Bonus fish needed before a draw is allowed.</summary>
        public static float lotteryNeedFish = 50;

        public float lotteryFishNum;
        public long lotteryPool;
        /// <summary>The lottery set open now ("game_update_lottery_types").</summary>
        public string lotteryType;

        Lottery()
        {
            // The local player's draw empties the count and the pool on the server.
            EventCenter.Listen("lottery_result", arr => Update(0, 0));
        }

        public void SetLotteryData(MsgGameData msg)
        {
            lotteryFishNum = msg.gdata.lotteryFishNum;
            lotteryPool = msg.gdata.lotteryPool;
        }

        public void UpdateDataFromTableInfo(MsgTableInfo tableInfo)
        {
            Update(tableInfo.lotteryFishNum, tableInfo.lotteryPool);
        }

        /// <summary>
        /// The local seat's catches carry its count and pool, so the window offers the draw once
        /// enough bonus fish are caught at the table.
        /// </summary>
        public void UpdateDataFromCatch(MsgCatchSuccess msg)
        {
            if (msg.seatId == Game.seatId)
                Update(msg.lotteryFishNum, msg.lotteryPool);
        }

        void Update(int fishNum, long pool)
        {
            // A value the message does not carry keeps the one before.
            if (fishNum >= 0)
                lotteryFishNum = fishNum;
            if (pool >= 0)
                lotteryPool = pool;
        }

        /// <summary>
        /// The pool a grade needs (the "score" column of the grade's lottery row).
        /// </summary>
        public long GetCurGradeThreshold(int grade)
        {
            if (grade > maxGrade)
                grade = maxGrade;
            return Config.GetLotteryPrizeNum(grade, "score");
        }

        /// <summary>
        /// The highest grade the pool reaches, 0 below grade 1.
        /// </summary>
        public int GetCurLotteryGrade(long pool)
        {
            int grade = 0;
            for (int g = 1; g <= maxGrade; g++)
            {
                if (pool >= GetCurGradeThreshold(g))
                    grade = g;
            }
            return grade;
        }
    }
}
