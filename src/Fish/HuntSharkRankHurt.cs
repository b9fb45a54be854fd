/*
 * Fills the hunt-shark damage ranking panel. Start requests the single-damage ranking. Each
 * activity_cnysingdamagerank event redraws the date, top single hit, player rank and reward rows
 * from ActivityHuntShark.inst. The yesterday button opens a separate popup.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Fish
{
    public class HuntSharkRankHurt : MonoBehaviour {

        public Text month;              // 月
        public Text day;                // 日
        public Text maxHurt;            // 单次最大伤害
        public Text rank;               // 排名
        public UIScrollView scrooView;  // 滚动条

        private void Start()
        {
            // 请求猎鲨伤害榜
            NetSender.SendFishMsg("game", "getCNYSingleDamageRank");
        }

        private void OnEnable()
        {
            EventCenter.Listen("activity_cnysingdamagerank", OnEvtHurtRank);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("activity_cnysingdamagerank", OnEvtHurtRank);
        }

        // 点击昨日伤害榜
        public void OnBtnYesterday(){
            // Loads the yesterday popup, which builds its rows from
            // ActivityHuntShark.inst.yesterday.
            UIPopup.Load("ui_activity_hunt_shark", "yesterday");
        }

        // 伤害排行榜
        private void OnEvtHurtRank(params object[] arr)
        {
            month.text = "" + ActivityHuntShark.inst.month;             // 月
            day.text = "" + ActivityHuntShark.inst.day;                 // 日
            maxHurt.text = "" + ActivityHuntShark.inst.maxHurt;         // 单次最大伤害
            rank.text = "" + ActivityHuntShark.inst.rank;               // 排名
            scrooView.Clear();                                          // 清空滚动条
            // At most six rows are built, and the list is cleared first so repeated events replace
            // rows instead of appending them. With eight entries, only entries 0 to 5 are shown.
            for (int i = 0, count = ActivityHuntShark.inst.hurtItems.Count; i < count && i < 6; i++)
            {
                GameObject o = scrooView.Copy(i);
                o.GetComponent<HuntSharkRankHurtItem>().Init(ActivityHuntShark.inst.hurtItems[i]);
            }
        }
    }
}
