using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Yesterday's arena result ("match_info_ystd"): the player's score and rank, and the ranking.
    /// </summary>
    public class ArenaYest : WindowBase
    {
        public Text textScore;
        public Text textRank;
        /// <summary>A ranking line to copy, with "rank", "name" and "score" texts.</summary>
        public GameObject item;

        public void SetData(MsgArenaYstd msg)
        {
            textScore.text = msg.score.ToString();
            textRank.text = msg.rank > 0 ? msg.rank.ToString() : "-";
            item.SetActive(false);
            foreach (var rk in msg.rkLst)
            {
                GameObject line = Instantiate(item, item.transform.parent);
                line.SetActive(true);
                line.transform.Find("rank").GetComponent<Text>().text = rk.rk.ToString();
                line.transform.Find("name").GetComponent<Text>().text = rk.nm;
                line.transform.Find("score").GetComponent<Text>().text = rk.s.ToString();
            }
        }
    }
}
