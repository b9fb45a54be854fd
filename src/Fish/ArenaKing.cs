using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Arena hall of fame ("match_famous"): one line per weekly champion.
    /// </summary>
    public class ArenaKing : WindowBase
    {
        /// <summary>A line to copy, with "name", "score" and "week" texts.</summary>
        public GameObject item;

        public void SetData(MsgArenaFamous msg)
        {
            item.SetActive(false);
            foreach (var king in msg.lst)
            {
                GameObject line = Instantiate(item, item.transform.parent);
                line.SetActive(true);
                line.transform.Find("name").GetComponent<Text>().text = king.nm;
                line.transform.Find("score").GetComponent<Text>().text = king.s.ToString();
                line.transform.Find("week").GetComponent<Text>().text = king.wks + "-" + king.wke;
            }
        }
    }
}
