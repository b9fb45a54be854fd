/*
 * Fills one hero-ranking row from a rank entry: rank badge, score, head image loaded from the
 * entry's URL, name and VIP level.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Fish
{
    public class HuntSharkRankHeroItem : MonoBehaviour {

        public ActivityRank rank;   // 排名
        public Text score;          // 得分
        public Image head;          // 头像
        public Text name;           // 名字
        public Text vip;            // Vip

        // 初始化数据
        public void Init(MsgSeckillingRank.RankDataClass randData)
        {
            rank.SetRank(randData.rank);                        // 排名
            score.text = "" + randData.detail.rankValue;        // 分数
            Utils.SetHeadSprite(randData.detail.headUrl, head); // 头像
            // Inside this class, name refers to this Text field, which hides the inherited object
            // name.
            name.text = randData.detail.name;                   // 名字
            vip.text = "VIP" + randData.detail.vip;             // Vip
        }
    }
}
