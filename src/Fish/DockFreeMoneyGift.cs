using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Newbie room button of the red-envelope task (NewbieReward), shown while the task shows.
    /// </summary>
    public class DockFreeMoneyGift : Dock
    {
        public DockFreeMoneyGift() : base("ui_dock", "btnFreeMoneyGift", Position.RightNext, 8, false) { }

        void Start()
        {
            Refresh();
        }

        void OnEnable()
        {
            EventCenter.Listen("newbie_reward_change", Refresh);
        }

        void OnDisable()
        {
            EventCenter.Ignore("newbie_reward_change", Refresh);
        }

        void Refresh(params object[] arr)
        {
            if (NewbieReward.isShowNewbieTask)
                Show();
            else if (visible)
                Hide();
        }
    }
}
