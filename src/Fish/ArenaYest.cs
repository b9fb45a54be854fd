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
                AddLine(item, rk.rk, rk.nm, rk.s);
        }

        /// <summary>A copy of the ranking line item, shown, with its texts.</summary>
        public static void AddLine(GameObject item, int rank, string name, int score)
        {
            GameObject line = Instantiate(item, item.transform.parent);
            line.SetActive(true);
            line.transform.Find("rank").GetComponent<Text>().text = rank.ToString();
            line.transform.Find("name").GetComponent<Text>().text = name;
            line.transform.Find("score").GetComponent<Text>().text = score.ToString();
        }
    }
}
