/*
 * Builds the yesterday ranking list once in Start from ActivityHuntShark.inst.yesterday, with at
 * most six rows. It does not listen for updates, so it shows the data present when it opened.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class HuntSharkYesterday : WindowBase {

        public UIScrollView scrooView;  // 滚动条

        private void Start()
        {
            for (int i = 0; i < 10; i++)
            {
                scrooView.Copy(i);
            }
            scrooView.Clear();                                          // 清空滚动条
            for (int i = 0, count = ActivityHuntShark.inst.yesterday.Count; i < count && i < 6; i++)
            {
                GameObject o = scrooView.Copy(i);
                o.GetComponent<HuntSharkYesterdayItem>().Init(ActivityHuntShark.inst.yesterday[i]);
            }
        }
    }
}
