using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The achievement snapshot of the last info reply, and whether the achievement system is on.
    /// </summary>
    public class Achievement
    {
        public static Achievement inst = new Achievement();

        public bool isShowAchievement;
        public int main_id;
        public int sub_id;
        public int achievement_id;
        public MsgAchievementInfo.AchieveSub.AchieveDetail legend;
        public List<MsgAchievementInfo.AchieveMain> achieveMains;
        public List<MsgAchievementInfo.AchieveSub> achieveSubs;
        public List<MsgAchievementInfo.AchieveSub.AchieveDetail> mainAchieveDetails;
        public Dictionary<int, List<MsgAchievementInfo.AchieveSub.AchieveDetail>> achieveDetailsDict;
    }
}
