using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Discount gift wheel (dole): the two offered gifts, the gift bought, the last draw, and a
    /// show request kept until the lobby popup queue can open the window.
    /// </summary>
    public class DoleData
    {
        public static DoleData inst = new DoleData();

        public MsgDoleUpdate info;
        public MsgDoleUpdate.Gift buyGift;
        public MsgDoleLottery win;
        public MsgDoleReel reels;
        public int showType;

        /// <summary>
        /// Writes a gift's multiples on the wheel under root, one segment (child) per multiple in
        /// order: as a percentage when the wheel shows percentages (wheelShowType 1), else as the
        /// gold it pays.
        /// </summary>
        public void SetReel(Transform root, MsgDoleUpdate.Gift gift)
        {
            if (root == null || gift == null)
                return;
            bool percent = info != null && info.wheelShowType == 1;
            for (int i = 0; i < root.childCount && i < gift.multiples.Count; i++)
            {
                Text text = root.GetChild(i).GetComponentInChildren<Text>();
                if (text == null)
                    continue;
                float m = gift.multiples[i];
                text.text = percent ? string.Format("{0}%", m * 100) : Utils.AbbrWan((long)(m * gift.gold));
            }
        }
    }
}
