using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Game overlay of the newbie red-envelope task: while the task shows, a panel with the
    /// chips still to spend; "newbie_reward_change" refreshes it.
    /// </summary>
    public class NewbieRewardView : MonoBehaviour
    {
        private GameObject panel;

        void Start()
        {
            Refresh();
        }

        void OnEnable()
        {
            EventCenter.Listen("newbie_reward_change", OnEventChange);
        }

        void OnDisable()
        {
            EventCenter.Ignore("newbie_reward_change", OnEventChange);
        }

        void OnEventChange(object[] arr)
        {
            Refresh();
        }

        void Refresh()
        {
            if (!NewbieReward.isShowNewbieTask)
            {
                if (panel != null)
                    Destroy(panel);
                panel = null;
                return;
            }
            if (panel == null)
                panel = Asset.LoadPrefab(transform, "ui_game", "newbie_reward", true);
            if (panel != null)
                panel.transform.Find("chip").GetComponent<Text>().text = Utils.GetGainNumberString((long)NewbieReward.inst.needCostChip);
        }
    }
}
