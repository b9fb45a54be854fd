/*
 * Receives the rewards from an opened egg, raises an add-property event for each one and shows the
 * egg image. After three seconds it hands the same list to the lottery popup and destroys itself.
 * ShowReward lays out one to four reward slots, and each count has its own slot arrays, sound
 * cadence and animation clip; any other count shows nothing. GetIcon maps item ids to sprite
 * names, with fixed cases for 101 and 102 and a config lookup for the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class HatchOpenEggCommon : MonoBehaviour
    {
        public void SetReward(List<MsgGiftItem> msgGiftItems, string icon)
        {
            _msgGiftItems = msgGiftItems;
            foreach (var msgGiftItem in msgGiftItems)
            {
                // One event per item, carrying only that item's _evtId.
                EventCenter.Trigger(PropertyEvents.event_add_property, new object[]
                {
                    msgGiftItem._evtId
                });
            }
            egg.sprite = Asset.LoadSprite("atlas_hatch", icon);
            // Invoke finds ShowOpenLottery by its name string after 3 seconds of scaled time, so
            // renaming that method breaks this without a compile error.
            Invoke("ShowOpenLottery", 3f);
        }

        private void ShowReward()
        {
            // Each loop is bounded by its slot array length, not by the item count, so list1/text1
            // through list4/text4 must be no longer than the count they serve; for example, list3
            // of length 3 for three items.
            if (_msgGiftItems.Count == 1)
            {
                for (var i = 0; i < list1.Length; i++)
                {
                    list1[i].sprite = Asset.LoadSprite("atlas_icon", GetIcon(_msgGiftItems[i]._id));
                    text1[i].text = Utils.AbbrWan(_msgGiftItems[i]._count);
                }
                // Sounds run as an action sequence on this object, one per item with 0.2 s gaps,
                // alongside the animation clip named for the count.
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

        /// <summary>
        /// Any id other than 101 and 102 uses the config item's icon, and falls back to the gold
        /// sprite when the config has no entry.
        /// </summary>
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
            if (item != null)
            {
                return item.icon;
            }
            return "icon_gold5";
        }

        public void OnBtnClose()
        {
            // Destroying the object also cancels the pending ShowOpenLottery invoke, so closing
            // within 3 seconds skips the lottery popup.
            Destroy(base.gameObject);
        }
        
        private void ShowOpenLottery()
        {
            // Egg level 1 is passed here, which selects the icon1 and reward1 filler arrays in the
            // lottery.
            UIPopup.Load<HatchOpenEggLottery>("ui_hatch", "hatch_open_lottery", false).SetEggIcon(_msgGiftItems, 1);
            Destroy(base.gameObject);
        }
        
        public Image[] list1;

        public Image[] list2;

        public Image[] list3;

        public Image[] list4;

        public Text[] text1;

        public Text[] text2;

        public Text[] text3;

        public Text[] text4;

        public Animator ani;

        private List<MsgGiftItem> _msgGiftItems;

        public Image egg;
    }
}
