/*
 * Shows the daily tasks and activity boxes from ActivityDailyTask.inst. Start hides the template,
 * draws the cached state and sends daily_quest update, and each update event redraws from the
 * cache. Both reward events show ActivityDailyTask.inst.gifts and then redraw, so a claimed box
 * moves to its got state. Rows are reused by task id across redraws.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The daily task window (ui_lobby/daily_task): the quests of ActivityDailyTask ("task_&lt;id&gt;",
    /// progress and a finished mark), the activity value and the five activity boxes ("box1".."box5",
    /// "ready" when claimable, "got" when claimed). A ready box is claimed with daily_quest reward.
    /// </summary>
    public class DailyTaskView : WindowBase
    {
        public Transform list;
        public GameObject itemTemplate;
        public TextMeshProUGUI textActive;
        public Transform boxes;

        readonly Dictionary<int, GameObject> rows = new Dictionary<int, GameObject>();

        void OnEnable()
        {
            EventCenter.Listen("evt_daily_task_show_mainview", OnEvtUpdate);
            EventCenter.Listen("evt_daily_task_box_getreward", OnEvtReward);
            EventCenter.Listen("evt_daily_box_bigreward", OnEvtReward);
        }

        void OnDisable()
        {
            EventCenter.Ignore("evt_daily_task_show_mainview", OnEvtUpdate);
            EventCenter.Ignore("evt_daily_task_box_getreward", OnEvtReward);
            EventCenter.Ignore("evt_daily_box_bigreward", OnEvtReward);
        }

        void Start()
        {
            itemTemplate.SetActive(false);
            Refresh();
            NetSender.SendFishMsg("daily_quest", "update");
        }

        void OnEvtUpdate(object[] arr)
        {
            Refresh();
        }

        void OnEvtReward(object[] arr)
        {
            GameReward.Inst.ShowReward(ActivityDailyTask.inst.gifts);
            Refresh();
        }

        void Refresh()
        {
            ActivityDailyTask tasks = ActivityDailyTask.inst;
            textActive.text = tasks.activeValue.ToString();
            // Every row is hidden first, so tasks that dropped out of the list disappear and only
            // the current ones are shown again.
            foreach (GameObject row in rows.Values)
                row.SetActive(false);
            for (int i = 0; i < tasks.items.Count; i++)
            {
                ActivityDailyTask.Item task = tasks.items[i];
                if (!rows.TryGetValue(task.id, out GameObject row))
                {
                    row = Instantiate(itemTemplate, list);
                    row.name = "task_" + task.id;
                    rows[task.id] = row;
                }
                row.SetActive(true);
                // Sibling order follows task order, and index i+1 keeps every row after the first
                // child of list.
                row.transform.SetSiblingIndex(i + 1);
                row.transform.Find("desc").GetComponent<TextMeshProUGUI>().text = task.task;
                row.transform.Find("progress").GetComponent<TextMeshProUGUI>().text = task.currVal + "/" + task.goalVal;
                row.transform.Find("finish").gameObject.SetActive(task.finish);
            }
            // Boxes are found by name from box1 upward, one for each rewardStatue entry.
            for (int i = 0; i < tasks.rewardStatue.Length; i++)
            {
                Transform box = boxes.Find("box" + (i + 1));
                // A rewardStatue of 1 shows ready, 2 shows got, and any other value shows neither.
                box.Find("ready").gameObject.SetActive(tasks.rewardStatue[i] == 1);
                box.Find("got").gameObject.SetActive(tasks.rewardStatue[i] == 2);
            }
        }

        /// <summary>Box 1 to 5; only a claimable box asks the server.</summary>
        public void OnBtnBox(int box)
        {
            // box is 1-based: box 3 reads rewardStatue[2] and is sent as position_id 3.
            if (ActivityDailyTask.inst.rewardStatue[box - 1] == 1)
                NetSender.SendFishMsg("daily_quest", "reward", "position_id", box);
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }
    }
}
