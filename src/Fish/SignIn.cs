/*
 * Window that shows Sign.inst.data, the last check-in info. Start and each "sign_update" event run
 * Refresh, which copies that data into the count, the next rewards, the button and the done mark.
 * The button sends "checkin_new"; Sign then shows the rewards and asks for the info again, and
 * that reply raises "sign_update", which refreshes the open window.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// The monthly check-in window (ui_lobby/sign_in): the days checked in this month, today's
    /// state and the check-in button. Closing it (not the lobby unloading) lets the lobby's
    /// start-up popups go on.
    /// </summary>
    public class SignIn : WindowBase
    {
        public TextMeshProUGUI textCount;
        public TextMeshProUGUI textReward;
        public Button btnCheckIn;
        public GameObject done;

        void OnEnable()
        {
            EventCenter.Listen("sign_update", OnEvtUpdate);
        }

        void OnDisable()
        {
            EventCenter.Ignore("sign_update", OnEvtUpdate);
            if (closing)
                LobbyPopNotice.inst.ShowNotice();
        }

        void Start()
        {
            Refresh();
        }

        void OnEvtUpdate(object[] arr)
        {
            Refresh();
        }

        void Refresh()
        {
            MsgSiginUpdate data = Sign.inst.data;
            // Until the first check-in info arrives, the labels keep the text the prefab has.
            if (data == null)
                return;
            textCount.text = data.count.ToString();
            textReward.text = RewardText(data.nextRewards);
            // Once today's check-in is made, the button is disabled and the done mark shows.
            btnCheckIn.interactable = !data.checkedToday;
            done.SetActive(data.checkedToday);
        }

        /// <summary>"金币x1000 ..." for a reward list.</summary>
        public static string RewardText(IEnumerable<MsgGiftItem> items)
        {
            var parts = new List<string>();
            foreach (MsgGiftItem item in items)
            {
                Config.Item cfg = Config.GetItem(item._id);
                // An item with no config shows its id instead, e.g. id 13106 with count 2 gives
                // "13106x2".
                parts.Add((cfg != null ? Config.Str(cfg.itemName) : item._id.ToString()) + "x" + item._count);
            }
            return string.Join(" ", parts);
        }

        public void OnBtnCheckIn()
        {
            NetSender.SendFishMsg("month_checkin_fish", "checkin_new");
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }
    }
}
