/*
 * Singleton holding golden pig event state. Message handlers copy the lottery pool, slot results
 * and active flag from server messages, while OnGoldPigEnd and GoldenPigRelease reset the round.
 * The constructor supplies defaults that apply before any message arrives.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fish
{
    public class GoldenPig{
        public static GoldenPig inst = new GoldenPig();
        public int slotScoreDouble;                                                                              //老虎机得分翻倍
        public long slotRewardChip;                                                                               //老虎机奖励(奖池)
        public bool inGoldenPig;
        public int goldPigState;
        public int goldPigEvtId;
        public int goldPigBoxId;
        public bool isShowLotteryPool;
        public List<string> coLotteryPool;
        public List<int> slotList;
        public List<int> slotScore;
        public Dictionary<int, string> rewardRes;

        public void InitGameData(MsgGameData msg) {
            // Only game id 9999 carries this flag; any other game leaves it unchanged.
            if (msg.gameId == 9999) {
                isShowLotteryPool = msg.gdata.isShowLotteryPool;
            }
        }
        public void OnGoldPigInfo(MsgPigBossInfo result) {
            // Only ever sets the flag; a state of 0 or below leaves an earlier true in place.
            if(result.goldenPigState > 0) {
                inGoldenPig = true;
            }
            coLotteryPool = result.lotteryPool;
        }

        public void OnGoldPigStart(MsgPigBossStart result) {
            inGoldenPig = true;
            coLotteryPool = result.lotteryPool;
        }

        public void OnGoldPigLotteryPool(MsgGameCoLotteryPool result){
            coLotteryPool = result.lotteryPool;
        }

        public void OnGoldPigEnd(){
            inGoldenPig = false;
            goldPigState = -1;
        }

        public void OnGoldPigSlot(MsgPigBossKillReward result){
            slotList = result.lotteryList;
            slotScore = result.lotteryScore;
            slotRewardChip = result.rewardChip;
            slotScoreDouble = result.scoreDouble;
        }

        /// <summary>
        /// Resets the multiplier to 1 and the pool to 0, not to the constructor's 110000, and keeps
        /// slotList, slotScore and the lottery pool.
        /// </summary>
        public void GoldenPigRelease(){
            slotScoreDouble = 1;                                                                              
            slotRewardChip = 0;
            inGoldenPig = false;
            goldPigState = -1;
        }


        public GoldenPig()
        {
            slotScoreDouble = 1;
            slotRewardChip = 110000;
            goldPigState = -1;
            slotList = new List<int>() { 5, 4, 5 };
            slotScore = new List<int>() { 30000, 30000, 50000};
            // Maps reward ids 1 to 6 to resource names.
            rewardRes = new Dictionary<int, string>()
            {
               {1, "golden_pig_wealth"},
               {2, "golden_pig_shark"},
               {3, "golden_pig_lantern"},
               {4, "golden_pig_tortoise"},
               {5, "golden_pig_puffer"},
               {6, "golden_pig_clownfish"}

            };
        }
    }
}
