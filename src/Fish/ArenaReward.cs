using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Arena rewards ("match_reward_list"): one line per finished match with its rank and reward
    /// items. A later list refreshes it through "recv_arena_reward_info".
    /// </summary>
    public class ArenaReward : WindowBase
    {
        /// <summary>A reward line to copy, with "rank" and "reward" texts.</summary>
        public GameObject item;

        void OnEnable()
        {
            EventCenter.Listen("recv_arena_reward_info", OnEventRewardInfo);
        }

        void OnDisable()
        {
            EventCenter.Ignore("recv_arena_reward_info", OnEventRewardInfo);
        }

        void OnDestroy()
        {
            // The next list opens the window again.
            Arena.inst.matchRewardInfo = null;
        }

        void OnEventRewardInfo(object[] arr)
        {
            SetData();
        }

        public void SetData()
        {
            MsgArenaRewardList info = Arena.inst.matchRewardInfo;
            if (info == null)
                return;
            item.SetActive(false);
            for (int i = item.transform.parent.childCount - 1; i >= 0; i--)
            {
                Transform child = item.transform.parent.GetChild(i);
                if (child != item.transform)
                    Destroy(child.gameObject);
            }
            foreach (var reward in info.lst)
            {
                GameObject line = Instantiate(item, item.transform.parent);
                line.SetActive(true);
                line.transform.Find("rank").GetComponent<Text>().text = reward.rank.ToString();
                string text = "";
                foreach (var rw in reward.rwx)
                    text += rw.Key + " x" + rw.Value + " ";
                line.transform.Find("reward").GetComponent<Text>().text = text.Trim();
            }
        }
    }
}
