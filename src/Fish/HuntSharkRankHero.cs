/*
 * Fills the hunt-shark hero ranking panel with the date, the player's own rank, score, head, name
 * and VIP, a scroll list of hero rows, and the reward slots. Start sends the ranking request, and
 * both ranking events redraw everything from ActivityHuntShark.inst. The list is cleared first, so
 * a second redraw does not duplicate rows. Each reward slot pairs a hero reward with the icon,
 * text and tooltip pointer at the same index.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Fish
{
    public class HuntSharkRankHero : MonoBehaviour {

        public Text date;       // 时间
        public ActivityRank myRank;    // 我的排名
        public Text myScore;    // 我的得分
        public Image head;      // 头像
        public Text myName;     // 我的昵称
        public Text myVip;      // VIP
        public UIScrollView scrooView;  // 滚动条
        public ActivityTipsPointer[] pointers;
        public Image[] icons;
        public Text[] descs;

        private void Start()
        {
            // 请求猎鲨英雄榜
            NetSender.SendFishMsg("game", "getCNYRank");
        }

        private void OnEnable()
        {
            EventCenter.Listen("update_ranking_data", OnEvtHeroRank);
            // The date is the day ranking's, which may come after the hero ranking.
            EventCenter.Listen("activity_cnysingdamagerank", OnEvtHeroRank);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("update_ranking_data", OnEvtHeroRank);
            EventCenter.Ignore("activity_cnysingdamagerank", OnEvtHeroRank);
        }

        // 英雄排行榜
        private void OnEvtHeroRank(params object[] arr)
        {
            date.text = ActivityHuntShark.inst.date;        // 时间
            myRank.SetRank(ActivityHuntShark.inst.myRank);  // 我的排名
            myScore.text = "" + ActivityHuntShark.inst.myScore;     // 我的得分
            Utils.SetHeadSprite(Me.headUrl, head);          // 我的头像
            myName.text = Me.name;                          // 昵称
            myVip.text = "VIP" + Me.vipLevel;               // VIP
            scrooView.Clear();                                       // 清空滚动条
            for (int i = 0; i < ActivityHuntShark.inst.heros.Count; i++)
            {
                // One row is copied for each hero entry and initialised with that entry.
                GameObject o = scrooView.Copy(i);           // 创建Item
                o.GetComponent<HuntSharkRankHeroItem>().Init(ActivityHuntShark.inst.heros[i]);   // 赋值
            }

            // The loop stops at the shorter of the reward list and pointers, so icons and descs
            // must be at least as long as pointers.
            for (int i = 0; i < ActivityHuntShark.inst.heroItems.Count && i < pointers.Length; i++)
            {
                MsgSeckillingRank.RankRewardClass data = ActivityHuntShark.inst.heroItems[i];
                // Item names carry the config id after their first six characters, so "item:13088"
                // gives 3088. A name shorter than six characters or with a non-numeric tail makes
                // Substring or int.Parse throw.
                int id = int.Parse(data.name.Substring(6, data.name.Length - 6));
                Config.Item itemData = Config.GetItem(id);
                if (id == 3088)
                {
                    icons[i].sprite = Asset.LoadSprite("atlas_icon", "icon_month_card");
                    descs[i].text = string.Format(Config.Str("string_yuekaXtian"), data.count);
                    // Only the pointer component is removed, so this slot keeps its icon and text
                    // but shows no tooltip.
                    Destroy(pointers[i]);
                }
                else if (itemData != null)
                {
                    icons[i].sprite = Asset.LoadSprite("atlas_icon", itemData.icon);
                    descs[i].text = GetItemCount(data.name, data.count);
                    pointers[i].title = Config.Str(itemData.itemName);
                    pointers[i].desc = Config.Str(itemData.itemDesc);
                }
            }

        }

        /// <summary>
        /// Maps a few reward names to fixed localized labels. Any other name shows its count as
        /// plain text.
        /// </summary>
        private string GetItemCount(string itemName, int itemCount)
        {
            if (itemName == "item:13088")
            {
                return string.Format(Config.Str("string_yuekaXtian"), itemCount);
            }
            else if (itemName == "item:13133")
            {
                return Config.Str("string_shouchongchongzhika");
            }
            else if (itemName == "item:13181")
            {
                return Config.Str("string_yuwangding");
            }
            else if (itemName == "item:13179")
            {
                return Config.Str("string_lianjinlu");
            }
            else
            {
                return itemCount.ToString();
            }
        }
    }
}
