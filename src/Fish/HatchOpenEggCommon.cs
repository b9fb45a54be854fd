using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // Token: 0x02001516 RID: 5398
    public class HatchOpenEggCommon : MonoBehaviour
    {
        // Token: 0x06008666 RID: 34406 RVA: 0x003F0C66 File Offset: 0x003EEE66
        public void SetReward(List<MsgGiftItem> msgGiftItems, string icon)
        {
            // The list is kept so the lottery popup opened later receives the same rewards.
            _msgGiftItems = msgGiftItems;
            foreach (var msgGiftItem in msgGiftItems)
            {
                // One property-added event fires per reward as soon as the rewards arrive, before
                // any animation has shown them.
                EventCenter.Trigger(PropertyEvents.event_add_property, new object[]
                {
                    msgGiftItem._evtId
                });
            }
            egg.sprite = Asset.LoadSprite("atlas_hatch", icon);
            // After 3 seconds this popup is swapped for the lottery wheel and destroyed.
            Invoke("ShowOpenLottery", 3f);
        }

        // Token: 0x06008667 RID: 34407 RVA: 0x003F0CA0 File Offset: 0x003EEEA0
        private void ShowReward()
        {
            // Each branch expects list and text arrays no longer than the reward count. A count of
            // 1 expects one slot; longer arrays would index past the rewards.
            if (_msgGiftItems.Count == 1)
            {
                for (var i = 0; i < list1.Length; i++)
                {
                    list1[i].sprite = Asset.LoadSprite("atlas_icon", GetIcon(_msgGiftItems[i]._id));
                    text1[i].text = Utils.AbbrWan(_msgGiftItems[i]._count);
                }
                // One reward sound per item, spaced 0.2 s apart to match the reveal animation.
                base.gameObject.RunAction(GAction.Sequence(GAction.CallFunc(delegate
                {
                    Audio.PlayEffect("activity_hatch_reward_item");
                })));
                ani.Play("a_reward_egg_1");
                return;
            }
            if (_msgGiftItems.Count == 2)
            {
                for (var j = 0; j < list2.Length; j++)
                {
                    list2[j].sprite = Asset.LoadSprite("atlas_icon", GetIcon(_msgGiftItems[j]._id));
                    text2[j].text = Utils.AbbrWan(_msgGiftItems[j]._count);
                }
                base.gameObject.RunAction(GAction.Sequence(GAction.CallFunc(delegate
                {
                    Audio.PlayEffect("activity_hatch_reward_item");
                }), GAction.DelayTime(0.2f), GAction.CallFunc(delegate
                {
                    Audio.PlayEffect("activity_hatch_reward_item");
                })));
                ani.Play("a_reward_egg_2");
                return;
            }
            if (_msgGiftItems.Count == 3)
            {
                for (var k = 0; k < list3.Length; k++)
                {
                    list3[k].sprite = Asset.LoadSprite("atlas_icon", GetIcon(_msgGiftItems[k]._id));
                    text3[k].text = Utils.AbbrWan(_msgGiftItems[k]._count);
                }
                base.gameObject.RunAction(GAction.Sequence(GAction.CallFunc(delegate
                {
                    Audio.PlayEffect("activity_hatch_reward_item");
                }), GAction.DelayTime(0.2f), GAction.CallFunc(delegate
                {
                    Audio.PlayEffect("activity_hatch_reward_item");
                }), GAction.DelayTime(0.2f), GAction.CallFunc(delegate
                {
                    Audio.PlayEffect("activity_hatch_reward_item");
                })));
                ani.Play("a_reward_egg_3");
                return;
            }
            // Counts of zero or above four show nothing.
            if (_msgGiftItems.Count == 4)
            {
                for (var l = 0; l < list4.Length; l++)
                {
                    list4[l].sprite = Asset.LoadSprite("atlas_icon", GetIcon(_msgGiftItems[l]._id));
                    text4[l].text = Utils.AbbrWan(_msgGiftItems[l]._count);
                }
                base.gameObject.RunAction(GAction.Sequence(GAction.CallFunc(delegate
                {
                    Audio.PlayEffect("activity_hatch_reward_item");
                }), GAction.DelayTime(0.2f), GAction.CallFunc(delegate
                {
                    Audio.PlayEffect("activity_hatch_reward_item");
                }), GAction.DelayTime(0.2f), GAction.CallFunc(delegate
                {
                    Audio.PlayEffect("activity_hatch_reward_item");
                }), GAction.DelayTime(0.2f), GAction.CallFunc(delegate
                {
                    Audio.PlayEffect("activity_hatch_reward_item");
                })));
                ani.Play("a_reward_egg_4");
            }
        }

        // Token: 0x06008668 RID: 34408 RVA: 0x003F106C File Offset: 0x003EF26C
        private string GetIcon(int itemId)
        {
            // Ids 101 and 102 have fixed icons; any other id falls back to the gold icon when no
            // config item exists.
            if (itemId == 101)
            {
                return "icon_gold5";
            }
            if (itemId == 102)
            {
                return "icon_diamond4";
            }
            var item = Config.GetItem(itemId);
            if (item != null)
            {
                return item.icon;
            }
            return "icon_gold5";
        }

        // Token: 0x06008669 RID: 34409 RVA: 0x003F10C4 File Offset: 0x003EF2C4
        public void OnBtnClose()
        {
            Destroy(base.gameObject);
        }
        
        // Token: 0x0600866A RID: 34410 RVA: 0x003F10D2 File Offset: 0x003EF2D2
        private void ShowOpenLottery()
        {
            // The wheel is always opened with egg level 1, whatever egg was opened.
            UIPopup.Load<HatchOpenEggLottery>("ui_hatch", "hatch_open_lottery", false).SetEggIcon(_msgGiftItems, 1);
            Destroy(base.gameObject);
        }
        
        // Token: 0x0400739B RID: 29595
        public Image[] list1;

        // Token: 0x0400739C RID: 29596
        public Image[] list2;

        // Token: 0x0400739D RID: 29597
        public Image[] list3;

        // Token: 0x0400739E RID: 29598
        public Image[] list4;

        // Token: 0x0400739F RID: 29599
        public Text[] text1;

        // Token: 0x040073A0 RID: 29600
        public Text[] text2;

        // Token: 0x040073A1 RID: 29601
        public Text[] text3;

        // Token: 0x040073A2 RID: 29602
        public Text[] text4;

        // Token: 0x040073A3 RID: 29603
        public Animator ani;

        // Token: 0x040073A4 RID: 29604
        private List<MsgGiftItem> _msgGiftItems;

        // Token: 0x040073A5 RID: 29605
        public Image egg;
    }
}
