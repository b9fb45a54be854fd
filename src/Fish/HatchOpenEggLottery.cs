using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // Token: 0x02001518 RID: 5400
    public class HatchOpenEggLottery : MonoBehaviour
    {
        // Token: 0x06008672 RID: 34418 RVA: 0x003F13C8 File Offset: 0x003EF5C8
        public void SetEggIcon(List<MsgGiftItem> msgGiftItems, int eggLevel)
        {
            // Both lookup tables are rebuilt on each call, so the Clear calls are needed to avoid
            // duplicate-key exceptions when Add runs again.
            _msgGiftItems = msgGiftItems;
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
            // eggLevel must be 1 to 7 or the lookup throws.
            var array = eggIcons[eggLevel];
            var array2 = rewardsDic[eggLevel];
            // Fills every wheel slot with level decoration, cycling the arrays. With 3 icons and 8
            // slots, slot 5 uses icon 5 % 3 = 2.
            for (var i = 0; i < icons.Length; i++)
            {
                icons[i].sprite = Asset.LoadSprite("atlas_icon", array[i % array.Length]);
                texts[i].text = Utils.AbbrWan(array2[i % array2.Length]);
            }
            // The real rewards then overwrite slots around startIndex. Three rewards start one
            // slot past it, and four start one slot before it. startIndex must leave room for
            // these offsets within icons.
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
                // When the first of four rewards falls in the 3111–3114 range, all four counts are
                // summed into a single slot. Only the first id is checked.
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
            // The wheel closes after 7 seconds and then hands the rewards to the general reward
            // display.
            Invoke("DelayDestroy", 7f);
        }

        // Token: 0x06008673 RID: 34419 RVA: 0x003F1870 File Offset: 0x003EFA70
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
            // The 3111–3114 range shares one crystal icon, overriding any config icon.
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

        // Token: 0x06008674 RID: 34420 RVA: 0x003F18E9 File Offset: 0x003EFAE9
        private void DelayDestroy()
        {
            Destroy(base.gameObject);
            GameReward.Inst.ShowReward(_msgGiftItems, null, true);
        }

        // Token: 0x06008675 RID: 34421 RVA: 0x003F1909 File Offset: 0x003EFB09
        public void OnBtnClose()
        {
            // Manual close works only once isMask is set; this class never sets it.
            if (!isMask)
            {
                return;
            }
            Destroy(base.gameObject);
        }

        // Token: 0x040073A7 RID: 29607
        public Image[] icons;

        // Token: 0x040073A8 RID: 29608
        public Image[] icons_small;

        // Token: 0x040073A9 RID: 29609
        public Transform icon_parent;

        // Token: 0x040073AA RID: 29610
        public Text[] texts;

        // Token: 0x040073AB RID: 29611
        private bool isMask;

        // Token: 0x040073AC RID: 29612
        public GameObject labText;

        // Token: 0x040073AD RID: 29613
        private List<MsgGiftItem> _msgGiftItems;

        // Token: 0x040073AE RID: 29614
        public int startIndex;

        // Token: 0x040073AF RID: 29615
        private readonly Dictionary<int, string[]> eggIcons = new Dictionary<int, string[]>();

        // Token: 0x040073B0 RID: 29616
        private readonly Dictionary<int, int[]> rewardsDic = new Dictionary<int, int[]>();

        // Token: 0x040073B1 RID: 29617
        public string[] icon1;

        // Token: 0x040073B2 RID: 29618
        public string[] icon2;

        // Token: 0x040073B3 RID: 29619
        public string[] icon3;

        // Token: 0x040073B4 RID: 29620
        public string[] icon4;

        // Token: 0x040073B5 RID: 29621
        public string[] icon5;

        // Token: 0x040073B6 RID: 29622
        public string[] icon6;

        // Token: 0x040073B7 RID: 29623
        public string[] icon7;

        // Token: 0x040073B8 RID: 29624
        public int[] reward1;

        // Token: 0x040073B9 RID: 29625
        public int[] reward2;

        // Token: 0x040073BA RID: 29626
        public int[] reward3;

        // Token: 0x040073BB RID: 29627
        public int[] reward4;

        // Token: 0x040073BC RID: 29628
        public int[] reward5;

        // Token: 0x040073BD RID: 29629
        public int[] reward6;

        // Token: 0x040073BE RID: 29630
        public int[] reward7;
    }
}
