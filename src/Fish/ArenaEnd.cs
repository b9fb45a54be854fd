using Fish;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Arena match result window with score bonuses, rank and reward.
    /// </summary>
    public class ArenaEnd : WindowBase
    {
        public Animator ani;
        public Text score;              // 得分
        public Text maxScore;           // 最高得分
        public Text vipAdd;             // vip加成
        public Text weaponAdd;          // 武器加成
        public Text artAdd;             // 神器加成
        public Text rank;               // 排名
        public Text totalScore;         // 每日总得
        public Text rewardNum;          // 奖励数量
        public Image rewardIcon;        // 奖励图标

        public void OnBtnClose()
        {
            // Releases battle state before loading the lobby scene.
            Game.Release();
            SceneLoading.LoadScene("lobby", "lobby");
        }

        public void InitData(MsgArenaMatchResult result)
        {
            score.text = "" + result.score;                 // 得分
            vipAdd.text = "" + result.vipAdd + "%";         // vip加成
            weaponAdd.text = "" + result.weaponAdd + "%";   // 武器加成
            totalScore.text = "" + result.totalScore;       // 每日总得
            maxScore.text = "" + result.topScore;     // 最高得分
            artAdd.text = "" + result.artifactAdd + "%";    // 神器加成
            rank.text = "" + result.rank;                   // 排名
             
            // No reward is shown when rank is 0 or less, or above 100.
            if (result.rank > 0 && result.rank <= 100)
            {
                // Ranks 1-3 use their own reward tier, 4-10 tier 4, 11-50 tier 5 and 51-100 tier
                // 6. The tier-1 value is only the initial default.
                Config.ConfigCompetitionReward reward = Config.GetArenaReward(1);
                if (result.rank >= 1 && result.rank <= 3)
                {
                    reward = Config.GetArenaReward(result.rank);
                } else if (result.rank >= 4 && result.rank <= 10)
                {
                    reward = Config.GetArenaReward(4);
                } else if (result.rank >= 11 && result.rank <= 50)
                {
                    reward = Config.GetArenaReward(5);
                } else if (result.rank >= 51 && result.rank <= 100)
                {
                    reward = Config.GetArenaReward(6);
                }
                rewardNum.text = "x" + reward.reward_number;// 奖励数量
                // Throws if the reward type has no item config.
                string itemIcon = Config.GetItem(reward.reward_type).bigIcon;
                rewardIcon.sprite = Asset.LoadSprite("atlas_icon", itemIcon);    // 奖励图标
            }



        }
    }
}
