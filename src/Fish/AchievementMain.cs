/*
 * Keeps one row per main achievement in step with Achievement.inst.achieveMains. Start hides the
 * template, draws whatever is already cached and then asks the server for fresh info. Each
 * "show_achievement_main" event redraws from the cache. Rows are keyed by main_id, so a redraw
 * reuses the row an id already has and creates rows only for ids it has not seen before.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The achievement window (ui_achievement/achievement_main): one row a main achievement
    /// ("main_&lt;id&gt;": name and progress) from Achievement's last info reply; it asks for it on
    /// opening (game_get_achievement_info_new, which raises "show_achievement_main").
    /// </summary>
    public class AchievementMain : WindowBase
    {
        public Transform list;
        public GameObject itemTemplate;

        /// <summary>
        /// Maps each main_id to its row for as long as the window lives, so an id never gets a
        /// second row.
        /// </summary>
        readonly Dictionary<int, GameObject> rows = new Dictionary<int, GameObject>();

        void OnEnable()
        {
            EventCenter.Listen("show_achievement_main", OnEvtUpdate);
        }

        void OnDisable()
        {
            EventCenter.Ignore("show_achievement_main", OnEvtUpdate);
        }

        void Start()
        {
            itemTemplate.SetActive(false);
            Refresh();
            NetSender.SendFishMsg("game", "get_achievement_info_new");
        }

        void OnEvtUpdate(object[] arr)
        {
            Refresh();
        }

        void Refresh()
        {
            List<MsgAchievementInfo.AchieveMain> mains = Achievement.inst.achieveMains;
            // With nothing cached yet, the rows stay as they are until the reply raises the event.
            if (mains == null)
                return;
            foreach (MsgAchievementInfo.AchieveMain main in mains)
            {
                if (!rows.TryGetValue(main.main_id, out GameObject row))
                {
                    row = Instantiate(itemTemplate, list);
                    row.name = "main_" + main.main_id;
                    rows[main.main_id] = row;
                }
                row.SetActive(true);
                row.transform.Find("name").GetComponent<TextMeshProUGUI>().text = main.name;
                row.transform.Find("progress").GetComponent<TextMeshProUGUI>().text = main.process + "/" + main.total;
            }
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }
    }
}
