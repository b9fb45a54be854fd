using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Game overlay of the achievements: opens the achievement window with its data, shows a
    /// toast when an achievement unlocks or the system opens, and the rewards when one is claimed.
    /// </summary>
    public class AchievementView : MonoBehaviour
    {
        void OnEnable()
        {
            EventCenter.Listen("show_achievement_main", OnEventMain);
            EventCenter.Listen("show_achievement_unlock", OnEventUnlock);
            EventCenter.Listen("show_achievement_open", OnEventOpen);
            EventCenter.Listen("get_achievement_reward", OnEventReward);
        }

        void OnDisable()
        {
            EventCenter.Ignore("show_achievement_main", OnEventMain);
            EventCenter.Ignore("show_achievement_unlock", OnEventUnlock);
            EventCenter.Ignore("show_achievement_open", OnEventOpen);
            EventCenter.Ignore("get_achievement_reward", OnEventReward);
        }

        void OnEventMain(object[] arr)
        {
            UIPopup.Load("ui_achievement", "achievement_main", true);
        }

        void OnEventUnlock(object[] arr)
        {
            Toast("achievement_unlock");
        }

        void OnEventOpen(object[] arr)
        {
            Toast("achievement_open");
        }

        /// <summary>
        /// Payload: rewards, achievement detail, current achievement id, points added.
        /// </summary>
        void OnEventReward(object[] arr)
        {
            var rewards = arr[0] as System.Collections.Generic.List<MsgGiftItem>;
            if (rewards != null)
                GameReward.Inst.ShowReward(rewards);
        }

        void Toast(string prefab)
        {
            GameObject toast = Asset.LoadPrefab(transform, "ui_achievement", prefab, true);
            if (toast != null)
                Destroy(toast, 3f);
        }
    }
}
