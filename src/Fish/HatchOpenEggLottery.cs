/*
 * Fills a strip of reward slots with filler items chosen by egg level, then overwrites the slots
 * around startIndex with the real rewards. After seven seconds it destroys itself and passes the
 * rewards to the general reward display. SetEggIcon rebuilds both level lookup tables from
 * inspector arrays on each call. It places one to four real items in a pattern set by their count.
 * OnBtnClose destroys the object only while isMask is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class HatchOpenEggLottery : MonoBehaviour
    {
        public void SetEggIcon(List<MsgGiftItem> msgGiftItems, int eggLevel)
        {
            _msgGiftItems = msgGiftItems;
            // Clearing first lets SetEggIcon run again without Add throwing on a duplicate key.
            // Only levels 1 to 7 exist, so any other eggLevel throws KeyNotFoundException at the
            // lookups below.
            rewardsDic.Clear();
            rewardsDic.Add(1, reward1);
            rewardsDic.Add(2, reward2);
            rewardsDic.Add(3, reward3);
            rewardsDic.Add(4, reward4);
            rewardsDic.Add(5, reward5);
            rewardsDic.Add(6, reward6);
            rewardsDic.Add(7, reward7);
            eggIcons.Clear();
            eggIcons.Add(1, icon1);
            eggIcons.Add(2, icon2);
            eggIcons.Add(3, icon3);
            eggIcons.Add(4, icon4);
            eggIcons.Add(5, icon5);
            eggIcons.Add(6, icon6);
            eggIcons.Add(7, icon7);
            var array = eggIcons[eggLevel];
            var array2 = rewardsDic[eggLevel];
            // Every slot gets filler, cycling through the level's arrays by modulo: with 10 slots
            // and 3 filler icons, slot 4 uses icon index 1. Icons and rewards cycle separately,
            // and texts must be at least as long as icons.
            for (var i = 0; i < icons.Length; i++)
            {
                icons[i].sprite = Asset.LoadSprite("atlas_icon", array[i % array.Length]);
                texts[i].text = Utils.AbbrWan(array2[i % array2.Length]);
            }
            // Real rewards sit relative to startIndex: one or two items start at it, three start
            // one slot after it, and four non-crystal items start one slot before it. startIndex
            // must therefore leave room on both sides.
            if (msgGiftItems.Count == 1)
            {
                icons[startIndex].sprite = Asset.LoadSprite("atlas_icon", GetIcon(msgGiftItems[0]._id));
                texts[startIndex].text = Utils.AbbrWan(msgGiftItems[0]._count);
            }
            else if (msgGiftItems.Count == 2)
            {
                icons[startIndex].sprite = Asset.LoadSprite("atlas_icon", GetIcon(msgGiftItems[0]._id));
                icons[startIndex + 1].sprite = Asset.LoadSprite("atlas_icon", GetIcon(msgGiftItems[1]._id));
                texts[startIndex].text = Utils.AbbrWan(msgGiftItems[0]._count);
                texts[startIndex + 1].text = Utils.AbbrWan(msgGiftItems[1]._count);
            }
            else if (msgGiftItems.Count == 3)
            {
                icons[startIndex + 1].sprite = Asset.LoadSprite("atlas_icon", GetIcon(msgGiftItems[0]._id));
                icons[startIndex + 2].sprite = Asset.LoadSprite("atlas_icon", GetIcon(msgGiftItems[1]._id));
                icons[startIndex + 3].sprite = Asset.LoadSprite("atlas_icon", GetIcon(msgGiftItems[2]._id));
                texts[startIndex + 1].text = Utils.AbbrWan(msgGiftItems[0]._count);
                texts[startIndex + 2].text = Utils.AbbrWan(msgGiftItems[1]._count);
                texts[startIndex + 3].text = Utils.AbbrWan(msgGiftItems[2]._count);
            }
            else if (msgGiftItems.Count == 4)
            {
                // Ids 3111 to 3114 all draw the crystal sprite, so four of them collapse into one
                // slot showing the summed count; 10+20+30+40 shows 100 at startIndex.
                if (msgGiftItems[0]._id >= 3111 && msgGiftItems[0]._id <= 3114)
                {
                    icons[startIndex].sprite = Asset.LoadSprite("atlas_icon", GetIcon(msgGiftItems[0]._id));
                    texts[startIndex].text = Utils.AbbrWan(msgGiftItems[0]._count + msgGiftItems[1]._count + msgGiftItems[2]._count + msgGiftItems[3]._count);
                }
                else
                {
                    icons[startIndex - 1].sprite = Asset.LoadSprite("atlas_icon", GetIcon(msgGiftItems[0]._id));
                    icons[startIndex].sprite = Asset.LoadSprite("atlas_icon", GetIcon(msgGiftItems[1]._id));
                    icons[startIndex + 1].sprite = Asset.LoadSprite("atlas_icon", GetIcon(msgGiftItems[2]._id));
                    icons[startIndex + 2].sprite = Asset.LoadSprite("atlas_icon", GetIcon(msgGiftItems[3]._id));
                    texts[startIndex - 1].text = Utils.AbbrWan(msgGiftItems[0]._count);
                    texts[startIndex].text = Utils.AbbrWan(msgGiftItems[1]._count);
                    texts[startIndex + 1].text = Utils.AbbrWan(msgGiftItems[2]._count);
                    texts[startIndex + 2].text = Utils.AbbrWan(msgGiftItems[3]._count);
                }
            }
            // If the object is destroyed before 7 s, this is cancelled and the general reward
            // display is skipped.
            Invoke("DelayDestroy", 7f);
        }

        private string GetIcon(int itemId)
        {
            if (itemId == 101)
            {
                return "icon_gold5";
            }
            if (itemId == 102)
            {
                return "icon_diamond4";
            }
            var item = Config.GetItem(itemId);
            // The crystal range is checked before the config result is used, so 3111 to 3114 get
            // icon_crystal even when config has an entry for them.
            if (itemId >= 3111 && itemId <= 3114)
            {
                return "icon_crystal";
            }
            if (item != null)
            {
                return item.icon;
            }
            return "icon_gold5";
        }

        private void DelayDestroy()
        {
            // Destroy takes effect at the end of the frame, so ShowReward on the next line still
            // runs.
            Destroy(base.gameObject);
            GameReward.Inst.ShowReward(_msgGiftItems, null, true);
        }

        public void OnBtnClose()
        {
            // While isMask is false the button does nothing, and the popup waits for DelayDestroy.
            if (!isMask)
            {
                return;
            }
            Destroy(base.gameObject);
        }

        public Image[] icons;

        public Image[] icons_small;

        public Transform icon_parent;

        public Text[] texts;

        private bool isMask;

        public GameObject labText;

        private List<MsgGiftItem> _msgGiftItems;

        public int startIndex;

        private readonly Dictionary<int, string[]> eggIcons = new Dictionary<int, string[]>();

        private readonly Dictionary<int, int[]> rewardsDic = new Dictionary<int, int[]>();

        public string[] icon1;

        public string[] icon2;

        public string[] icon3;

        public string[] icon4;

        public string[] icon5;

        public string[] icon6;

        public string[] icon7;

        public int[] reward1;

        public int[] reward2;

        public int[] reward3;

        public int[] reward4;

        public int[] reward5;

        public int[] reward6;

        public int[] reward7;
    }
}
