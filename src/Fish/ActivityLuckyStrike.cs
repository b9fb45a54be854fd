using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Lucky strike (2nd-anniversary lottery): the activity dates, the free draw, the prize list
    /// and the ranking with the player's own row.
    /// </summary>
    public class ActivityLuckyStrike
    {
        /// <summary>One prize of the lottery.</summary>
        public class Item
        {
            public string title;
            public string name;
            public string desc;
            public string icon;
            public int count;
        }

        /// <summary>One ranking row and its reward.</summary>
        public class RankItem
        {
            public int rank;
            public string head;
            public string name;
            public int vip;
            public long score;
            public string itemIcon;
            public int itemCount;
        }

        public static ActivityLuckyStrike inst = new ActivityLuckyStrike();

        public string actDate;
        public bool canFreeDraw;
        public int waitSecond;
        public List<Item> items = new List<Item>();
        public RankItem myrank;
        public List<RankItem> ranks = new List<RankItem>();
    }
}
