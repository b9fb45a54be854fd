using System;

namespace Fish
{
    /// <summary>
    /// Newbie red-envelope task of the current room: firing spends chips towards the next draw
    /// (cost_chip_conf[lotteryCount] chips in all), a draw adds its amount to rewardNum, and an
    /// exchange takes it out. Every change raises "newbie_reward_change".
    /// </summary>
    public class NewbieReward
    {
        public static NewbieReward inst = new NewbieReward();

        public static bool isShowNewbieTask;

        /// <summary>The last info of the room, kept up to date by fires, draws and exchanges.</summary>
        public MsgNewBieRewardInfo info;
        public double needFireNum;

        int multiple;

        /// <summary>Chips still to spend before the next draw; 0 when no draw is left.</summary>
        public double needCostChip
        {
            get
            {
                if (info == null || info.costChipConfig == null || info.lotteryCount >= info.costChipConfig.Count)
                    return 0;
                return Math.Max(0, info.costChipConfig[info.lotteryCount] - info.costChip);
            }
        }

        public void SetNewbieReward(MsgNewBieRewardInfo msg)
        {
            info = msg;
            isShowNewbieTask = msg.isShow;
            UpdateFireNum();
        }

        public void OnFireResponse(long gold, int weaponId)
        {
            if (!isShowNewbieTask || info == null)
                return;
            var weapon = Config.GetWeapon(weaponId);
            if (weapon != null)
                multiple = weapon.multiple;
            info.costChip += gold;
            UpdateFireNum();
        }

        public void SetNewbieRewardLottery(MsgNewBieRewardLottery msg)
        {
            if (info == null)
                return;
            info.lotteryCount++;
            info.totalLotteryCount++;
            info.leftLotteryCount = Math.Max(0, info.leftLotteryCount - 1);
            info.rewardNum += msg.rwd;
            UpdateFireNum();
        }

        public void SetNewbieRewardHuanqu(MsgNewBieRewardHuanqu msg)
        {
            if (info == null)
                return;
            info.huanquCount++;
            info.rewardNum = Math.Max(0f, info.rewardNum - msg.rwd);
            EventCenter.Trigger("newbie_reward_change");
        }

        /// <summary>Forgets the room's task when the game scene closes.</summary>
        public void ResetNewbieData()
        {
            isShowNewbieTask = false;
            info = null;
            needFireNum = 0;
            multiple = 0;
        }

        void UpdateFireNum()
        {
            if (multiple > 0)
                needFireNum = Math.Ceiling(needCostChip / multiple);
            EventCenter.Trigger("newbie_reward_change");
        }
    }
}
