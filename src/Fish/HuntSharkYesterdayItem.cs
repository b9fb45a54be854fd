/*
 * Styles one row of yesterday's ranking like the live damage row: a coloured card and medal for
 * ranks 1 to 3, and a blue card and number otherwise. Unlike the live row, every rank from 6 up is
 * labelled 6-10, and the player name is always shown.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Fish
{
    public class HuntSharkYesterdayItem : MonoBehaviour
    {

        public Image bg;        // 背景图
        public Image medal;     // 排名 (奖牌)
        public Text rank;       // 排名
        public Image icon;      // 奖励图标
        public Text count;      // 奖励数量
        public Text userName;   // 玩家昵称
        public Text score;      // 积分

        public void Init(ActivityHuntShark.HurtItem hurtItem)
        {
            // 根据奖牌等级设置底板
            string url = "arena_lobby_card_blue";
            if (hurtItem.rank == 1) url = "arena_lobby_card_yellow";
            else if (hurtItem.rank == 2) url = "arena_lobby_card_purple";
            else if (hurtItem.rank == 3) url = "arena_lobby_card_green";
            // Any rank outside 1 to 3, including 0, keeps the blue card.
            bg.sprite = Asset.LoadSprite("atlas_arena_lobby", url);
            // 1~3名
            if (hurtItem.rank >= 1 && hurtItem.rank <= 3)
            {
                medal.gameObject.SetActive(true);
                rank.gameObject.SetActive(false);
                string medalUrl = "common_medal_" + hurtItem.rank;
                medal.sprite = Asset.LoadSprite("atlas_common", medalUrl);
            }
            else
            {   // 4~n名
                medal.gameObject.SetActive(false);
                rank.gameObject.SetActive(true);
                // Rank 8 shows "6-10", while rank 5 shows "5".
                rank.text = (hurtItem.rank >= 6) ? "6-10" : "" + hurtItem.rank;
            }
            icon.sprite = Asset.LoadSprite("atlas_icon", hurtItem.itemIcon);    // 奖励图标
            count.text = "x" + hurtItem.itemCount;                              // 奖励数量
            // Concatenating with an empty string turns a null name into an empty label.
            userName.text = "" + hurtItem.userName;                             // 玩家昵称
            score.text = "" + hurtItem.score;                                   // 积分
        }
    }
}
