/*
 * Shows the player's bag as a scrolling list of item cells, plus a detail panel for the selected
 * item with up to two action buttons. On start it builds one BagItem cell per Bag.itemArr slot and
 * asks the hall server for the item list. It then raises "click_bag_item" so ClickBagItem fills
 * the panel, records the selected id and count, and sets up the buttons. Button presses go through
 * OnBtnClick, which acts on the action string by opening popups, sending server requests or
 * opening other windows. Bag-change and item-list events rebuild the whole list, and the event
 * listeners are active only while the component is enabled.
 */
using System.Collections.Generic;
using Fish;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class UserBag : WindowBase
    {
        /// <summary>
        /// Its content transform is the parent under which every BagItem cell is spawned.
        /// </summary>
        public ScrollRect scrollRect;

        /// <summary>
        /// Detail panel widgets that ClickBagItem fills for the selected item; _itemFrame may be
        /// left unassigned, and ClickBagItem checks for that.
        /// </summary>
        public TextMeshProUGUI _itemName;
        public Image _itemFrame;
        public Image _itemIcon;
        public TextMeshProUGUI _itemDes;
        /// <summary>
        /// The two action buttons; ClickBagItem shows none, one or both of them, and SetButtonText
        /// restyles each one with its matching label.
        /// </summary>
        public Button _btnLeft;
        public Button _btnRight;
        public Text _labBtnLeft;
        public Text _labBtnRight;

        /// <summary>
        /// Spawned cells, kept so OnBagItemChange can destroy them before InitScrollView clears
        /// this list and builds new ones.
        /// </summary>
        public List<BagItem> itemList = new List<BagItem>();

        /// <summary>
        /// Id of the selected item, shared by the detail panel, every button action and the crystal
        /// and artifact callbacks; 0 until something is selected, and InitScrollView keeps it
        /// across rebuilds while the bag still knows the item.
        /// </summary>
        private int _curSelectItemId;
        /// <summary>
        /// Count captured when the item was selected; the 10-item checks in OnBtnClick read this
        /// snapshot, which is refreshed because each rebuild raises the selection event again.
        /// </summary>
        private int _curSelectItemNum;

        /// <summary>
        /// Action strings behind the left and right buttons, set from the item's actions list in
        /// ClickBagItem and passed on to OnBtnClick.
        /// </summary>
        private string _action1;
        private string _action2;

        private void Start()
        {
            // The list is built from the current Bag state before the request goes out. Unity runs
            // OnEnable before Start, so the click_bag_item event raised here already reaches
            // ClickBagItem.
            InitScrollView();
            // Any later bag_item_change or item_list_recive event rebuilds the list through
            // OnBagItemChange.
            NetSender.SendHallMsg("item", "list");
        }

        // 初始化ScrollView
        private void InitScrollView()
        {
            itemList.Clear();

            // One cell is spawned for every slot, empty ones included, so cell order matches
            // Bag.itemArr; only non-null slots get data.
            for (int i = 0; i < Bag.itemArr.Count; i++)
            {
                BagItem obj = Asset.LoadPrefab<BagItem>(scrollRect.content.transform, "ui_bag", "bag_item");
                itemList.Add(obj);
                if (Bag.itemArr[i] != null)
                {
                    obj.SetItemData(Bag.itemArr[i]);
                }
            }

            int curId = 0;
            if (Bag.itemArr.Count == 0)
            {
                curId = 0;
            }
            else
            {
                // Keeps the previous selection if the bag still has info for it; otherwise it
                // falls back to the first non-null slot. Example: slots [null, A, B] with nothing
                // selected give A's itemId. If every slot is null, curId stays 0.
                if (_curSelectItemId == 0 || Bag.inst.GetItemInfoById(_curSelectItemId) == null)
                {
                    for (int i = 0; i < Bag.itemArr.Count; i++)
                    {
                        if (Bag.itemArr[i] != null)
                        {
                            curId = Bag.itemArr[i].itemId;
                            break;
                        }
                    }
                }
                else
                    curId = _curSelectItemId;
            }

            // Selection goes through the event rather than a direct call, so it takes the same
            // path as a tap on a cell; ClickBagItem ignores ids the bag has no info for.
            EventCenter.Trigger("click_bag_item", curId);
        }

        private void OnEnable()
        {
            // Each Listen here has a matching Ignore in OnDisable with the same handler, so a
            // disabled window gets no events; bag_item_change and item_list_recive share the
            // rebuild handler.
            EventCenter.Listen("click_bag_item", ClickBagItem);
            EventCenter.Listen("bag_item_buy", OnBagItemBuy);
            EventCenter.Listen("bag_item_change", OnBagItemChange);
            EventCenter.Listen("item_list_recive", OnBagItemChange);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("click_bag_item", ClickBagItem);
            EventCenter.Ignore("bag_item_buy", OnBagItemBuy);
            EventCenter.Ignore("bag_item_change", OnBagItemChange);
            EventCenter.Ignore("item_list_recive", OnBagItemChange);
        }

        /// <summary>
        /// itemInfoId
        /// </summary>
        private void ClickBagItem(params object[] arr)
        {
            // arr[0] must be a boxed int. An id the bag does not know returns before any state or
            // UI changes, so the previous selection stays.
            int id = (int)arr[0];
            BagItemInfo itemInfo = Bag.inst.GetItemInfoById(id);

            if (itemInfo == null)
            {
                return;
            }

            _curSelectItemId = id;
            _curSelectItemNum = itemInfo.count;

            Config.Item item = Config.GetItem(id);

            // A non-empty special text replaces both the configured description and the expiry
            // suffix.
            if (itemInfo.special != "")
            {
                _itemDes.text = itemInfo.special;
            }
            else
            {
                string overDueText = "";
                // With expires at 0 no suffix is added; otherwise the text from GetOverDueTime is
                // formatted into the localized template and appended to the description.
                if (itemInfo.expires != 0)
                {
                    overDueText = string.Format(Config.Str("string_Xhouzidongxiaohui"), GetOverDueTime(itemInfo.expires));
                }
                _itemDes.text = Config.Str(item.itemDesc) + overDueText;
            }

            if (_itemFrame != null)
                _itemFrame.sprite = Asset.LoadSprite("atlas_icon", id == 3586 ? "icon_frame_yellow" : "icon_frame");

            // This branch overwrites name, icon and description, so special or expiry text set
            // above never shows for this id. Below VIP 5, Wing.inst.furyUp picks between the ...1
            // and ...2 strings and icons; from VIP 5 up, it picks between the ...2 and ...3 ones.
            // Example: VIP 6 with furyUp true shows string_kuangbao3 and icon_fury3.
            if (id == 3104) // 狂暴技能
            {
                if (Me.vipLevel < 5)
                {
                    _itemName.text = Wing.inst.furyUp ? Config.Str("string_kuangbao2") : Config.Str("string_kuangbao1");
                    _itemIcon.sprite = Asset.LoadSprite("atlas_icon", Wing.inst.furyUp ? "icon_fury2" : "icon_fury1");
                    _itemDes.text = Config.Str(Wing.inst.furyUp ? "string_kuangbao2miaoshu" : "string_kuangbao1miaoshu");
                }
                else
                {
                    _itemName.text = Wing.inst.furyUp ? Config.Str("string_kuangbao3") : Config.Str("string_kuangbao2");
                    _itemIcon.sprite = Asset.LoadSprite("atlas_icon", Wing.inst.furyUp ? "icon_fury3" : "icon_fury2");
                    _itemDes.text = Config.Str(Wing.inst.furyUp ? "string_kuangbao3miaoshu" : "string_kuangbao2miaoshu");
                }
            }
            else
            {
                _itemName.text = Config.Str(item.itemName);
                _itemIcon.sprite = Asset.LoadSprite("atlas_icon", item.bigIcon);
            }

            // 背景光
            _ = item.light_effect;

            // 左按钮 右按钮
            if (itemInfo.actions.Count < 1)
            {
                // With no actions both buttons are hidden. With one, only the left button shows,
                // at x 0; with two, the buttons sit at x -90 and 90 on the same row at y -140.
                _btnLeft.gameObject.SetActive(false);
                _btnRight.gameObject.SetActive(false);
            }
            else if (itemInfo.actions.Count < 2)
            {
                _action1 = itemInfo.actions[0];
                _btnLeft.gameObject.SetActive(true);
                _btnRight.gameObject.SetActive(false);
                // The position is reset each time because the two-button layout moves the left
                // button to x -90.
                _btnLeft.transform.localPosition = new Vector3(0, -140, 0);
                SetButtonText(_btnLeft, _labBtnLeft, itemInfo.actions[0]);
            }
            else if (itemInfo.actions.Count < 3)
            {
                _action1 = itemInfo.actions[0];
                _action2 = itemInfo.actions[1];
                _btnLeft.gameObject.SetActive(true);
                _btnRight.gameObject.SetActive(true);
                _btnLeft.transform.localPosition = new Vector3(-90, -140, 0);
                _btnRight.transform.localPosition = new Vector3(90, -140, 0);
                SetButtonText(_btnLeft, _labBtnLeft, itemInfo.actions[0]);
                SetButtonText(_btnRight, _labBtnRight, itemInfo.actions[1]);
            }
        }

        string GetOverDueTime(int expires)
        {
            // Server time is divided by 1000 before being compared with expires. A remaining time
            // of zero or less returns an empty suffix.
            int timeDiff = (int)(expires - Utils.GetServerNowTime() / 1000);
            if (timeDiff <= 0)
            {
                return "";
            }

            // timeDiff and the divisors are ints, so each unit is whole-number division before
            // Round, and the largest unit with a count of at least 1 wins. Example: timeDiff 7200
            // gives 0 days and 2 hours, so string_Xxiaoshi is used with 2. For 45, days, hours and
            // minutes are all 0, so string_Xmiao gets 45.
            double x = timeDiff / (3600 * 24);
            string expState = string.Format(Config.Str("string_Xtian2"), System.Math.Round(x));

            if (System.Math.Round(x) < 1)
            {
                double x1 = timeDiff / 3600;
                expState = string.Format(Config.Str("string_Xxiaoshi"), System.Math.Round(x1));

                if (System.Math.Round(x1) < 1)
                {
                    double x2 = timeDiff / 60;
                    expState = string.Format(Config.Str("string_Xfenzhong"), System.Math.Round(x2));

                    if (System.Math.Round(x2) < 1)
                    {
                        expState = string.Format(Config.Str("string_Xmiao"), timeDiff);
                    }
                }
            }
            return expState;
        }

        //设置按钮文本UI显示和功能
        void SetButtonText(Button btn, Text text, string action)
        {
            // Only the button sprite, font and label change here, and an action with no case
            // leaves the button as it was. give and the combo group use the green style, and every
            // other case uses yellow.
            switch (action)
            {
                case "buy"://购买
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_yellow");
                    text.font = Asset.LoadFnt("fnt_btn_yellow");
                    text.text = Config.Str("string_goumai");
                    break;
                case "sell"://出售
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_yellow");
                    text.font = Asset.LoadFnt("fnt_btn_yellow");
                    text.text = Config.Str("string_chushou");
                    break;
                case "give"://赠送
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_green");
                    text.font = Asset.LoadFnt("fnt_btn_green");
                    text.text = Config.Str("string_zengsong");
                    break;
                case "resolve": //分解
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_yellow");
                    text.font = Asset.LoadFnt("fnt_btn_yellow");
                    // This label is a literal string rather than a Config.Str key.
                    text.text = "分解";
                    break;
                case "combo"://合成
                case "shenqisuipian":
                case "wishweelsuipian":
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_green");
                    text.font = Asset.LoadFnt("fnt_btn_green");
                    text.text = Config.Str("string_hecheng");
                    break;
                // Every action in this group gets the yellow style and the string_shiyong label;
                // what a press does is decided separately in OnBtnClick.
                case "weekly_champion"://使用
                case "small_gold_hammer":
                case "small_firecracker":
                case "big_firecracker":
                case "jingpinzongzi":
                case "putongzongzi":
                case "longtoupao":
                case "lueduozhe":
                case "putongbaoxiang":
                case "chaojibaoxiang":
                case "shop_reset_card":
                case "yuquan":
                case "egg":
                case "donghuangzhong":
                case "zhaohunjing":
                case "cangbaotu":
                case "huanqiubaoxiang":
                case "taotie":
                case "longwang":
                case "dianfengzhanshen":
                case "jiguangbaoxiang1":
                case "jiguangbaoxiang2":
                case "jiguangbaoxiang3":
                case "jiguangbaoxiang4":
                case "shengyanchibanglihe":
                case "shouhuzhe":
                case "jijiazhixin":
                case "wishweel":
                case "dahuangfeng":
                case "nengliangzhixin":
                case "torpedo":
                case "zhandouleiting":
                case "zhandouzhiyi":
                case "lianjinlu":
                case "jubaopen":
                case "fantianyin":
                case "xiaolingshi":
                case "dalingshi":
                case "ruishouyingchun":
                case "phone_card":
                case "caishen":
                case "haidaobaozang":
                case "hongtaoqishi":
                case "rongyaozhiguanglihe":
                case "yushenhuanyilihe":
                case "guangsuchuansuolihe":
                case "bainiaochaofenglihe":
                case "hanbinghuanyulihe":
                case "shengdanmao":
                case "xueqiu":
                case "labazhou":
                case "jiaozi":
                case "yuanxiao":
                case "chouma":
                case "tanghulu":
                case "ruyifu":
                case "alisuipian":
                case "nezhasuipian":
                case "zhubajiesuipian":
                case "sunwukongsuipian":
                case "pantao":
                case "qifuling":
                case "hatch":
                case "shenqisuipianlihe":
                    btn.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_yellow");
                    text.font = Asset.LoadFnt("fnt_btn_yellow");
                    text.text = Config.Str("string_shiyong");
                    break;
            }
        }

        /// <summary>
        /// 左按钮事件
        /// </summary>
        public void OnBtnLeft()
        {
            // Both buttons forward the action string stored by the last ClickBagItem.
            OnBtnClick(_action1);
        }
        /// <summary>
        /// 右按钮事件
        /// </summary>
        public void OnBtnRight()
        {
            OnBtnClick(_action2);
        }

        void OnBtnClick(string action)
        {
            // Both lookups use the current selection. itemInfo can be null if the item left the
            // bag after it was selected, and the buy limit check allows for that.
            BagItemInfo itemInfo = Bag.inst.GetItemInfoById(_curSelectItemId);
            Config.Item item = Config.GetItem(_curSelectItemId);
            switch (action)
            {
                case "buy":
                    // VIP requirements for specific item ids are checked before the stack limit;
                    // each shows its own message and stops.
                    if (_curSelectItemId == 3110 && Me.vipLevel < 2)
                    {
                        MessageBox.Inst.Show(Config.Str("string_xuyaoVIP2cainenggoumaihedanjinengo"));
                        return;
                    }
                    if (_curSelectItemId == 3126 && Me.vipLevel < 5)
                    {
                        MessageBox.Inst.Show(Config.Str("string_xuyaoVIP5cainenggoumaichaojihedanjinengo"));
                        return;
                    }
                    if (_curSelectItemId == 3104 && Me.vipLevel < 3)
                    {
                        MessageBox.Inst.Show(Config.Str("string_xuyaoVIP3cainenggoumaikuangbaojinengo"));
                        return;
                    }
                    if (_curSelectItemId == 3135 && Me.vipLevel < 4)
                    {
                        MessageBox.Inst.Show(Config.Str("string_xuyaoVIP4cainenggoumaigonghuihaojiaoo"));
                        return;
                    }
                    // Buying is refused once the held count reaches item.maxNumber, e.g. a max of
                    // 5 with 5 held; with no bag entry the limit check is skipped.
                    if (itemInfo != null && item.maxNumber <= itemInfo.count)
                    {
                        MessageBox.Inst.Show(Config.Str("string_daojushuliangshangxian"));
                        return;
                    }
                    Asset.LoadPrefab<BagBuyItem>(UI.canvas, "ui_bag", "bag_buy").SetData(_curSelectItemId);
                    break;
                case "sell":
                    Asset.LoadPrefab<BagSellItem>(UI.canvas, "ui_bag", "bag_sell").SetData(_curSelectItemId);
                    break;
                case "resolve":
                    string[] crystalNames = new string[] { "string_zi", "string_lan", "string_huang", "string_hong" };
                    // The index is the id's offset from 3111, so only ids 3111 to 3114 map into
                    // the four names; e.g. 3113 gives string_huang.
                    string crystalName = crystalNames[_curSelectItemId - 3111];
                    // Holding fewer than 10 only shows a notice; otherwise a message box is shown
                    // with ResolveCrystal as its callback.
                    if (_curSelectItemNum < 10)
                    {
                        MessageBox.Inst.Show(string.Format(Config.Str("string_nindeshuijingbuzu10ge"), Config.Str(crystalName)));
                    }
                    else
                    {
                        MessageBox.Inst.Show(new MessageCallback(ResolveCrystal), null, string.Format(Config.Str("string_shifoufenjie10gejingshi"), Config.Str(crystalName)));
                    }
                    break;
                case "torpedo": // 狩猎大白鲨
                    // The activity resources are synced first, and the activity event fires only
                    // if the sync succeeds. The window closes right away without waiting for it.
                    Res.SyncGroups((p) => { }, (success) =>
                    {
                        if (success)
                            EventCenter.Trigger("evt_show_activity", new object[] { "activity", "狩猎大白鲨" });
                    }, "activity");

                    CloseWindow();
                    break;
                case "combo":
                    // Same 10-item rule as resolve, using the snapshot count, with
                    // NetSender.ComboNbomb itself as the callback.
                    if (_curSelectItemNum < 10)
                    {
                        MessageBox.Inst.Show(Config.Str("string_nindehedanbuzu10ge"));
                    }
                    else
                    {
                        MessageBox.Inst.Show(new MessageCallback(NetSender.ComboNbomb), null, Config.Str("string_shifoushiyong10gehedanhecheng"));
                    }
                    break;
                case "shenqisuipian":
                    if (_curSelectItemNum < 10)
                    {
                        MessageBox.Inst.Show(Config.Str("string_hechengshenqixuyao10gexiangtong"));
                    }
                    else
                    {
                        MessageBox.Inst.Show(new MessageCallback(ComboArtifact), null, Config.Str("string_shifoushiyong10geshenqisuipian"));
                    }
                    break;
                case "longtoupao":
                case "lueduozhe":
                case "ruishouyingchun":
                case "taotie":
                case "longwang":
                case "dianfengzhanshen":
                case "shouhuzhe":
                case "dahuangfeng":
                case "zhandouleiting":
                case "caishen":
                case "hongtaoqishi":
                    // These items go to the server under the id from Config.GetServeId rather than
                    // the bag id.
                    NetSender.WeaponUseFromBag(Config.GetServeId(_curSelectItemId));
                    break;
                case "egg"://龙之蛋
                    // Unlike torpedo, the window closes before the sync, and the activity event
                    // fires whatever the sync reports.
                    CloseWindow();
                    Res.SyncGroups((p) => { }, (success) =>
                    {
                        EventCenter.Trigger("evt_show_activity", new object[] { "activity", "鸿运当头" });
                    }, "activity");
                    break;
                case "lianjinlu":
                case "jubaopen":
                case "fantianyin":
                    // Artifact.initArtifact receives the action string before the popup is loaded.
                    Artifact.initArtifact = action;
                    UIPopup.Load("ui_artifact", "main", false);
                    CloseWindow();
                    break;
                case "jiguangbaoxiang1":
                case "jiguangbaoxiang2":
                case "jiguangbaoxiang3":
                case "jiguangbaoxiang4":
                    NetSender.BagUseLaserBox(action, _curSelectItemId);
                    break;
                case "jijiazhixin":
                    NetSender.BatteryUpgrade(_curSelectItemId, 109);
                    break;
                case "phone_card": //话费充值卡
                    Asset.LoadPrefab<BagUseCard>(UI.canvas, "ui_bag", "bag_card_use").SetData(_curSelectItemId);
                    break;
                case "haidaobaozang":
                    // The corsair screen opens only when SyncGroups returns 0 at call time, and
                    // this window is then destroyed directly instead of through CloseWindow. Any
                    // other return value shows a notice and leaves the window open.
                    if (Res.SyncGroups((finished) => { }, (success) => { }, "ui_activity_corsair") == 0)
                    {
                        Asset.LoadPrefab(UI.view, "ui_activity_corsair", "main", true);
                        Destroy(gameObject);
                    }
                    else
                    {
                        MessageBox.Inst.Show(Config.Str("string_haidaoxiazaitishi"));
                    }
                    break;
                case "rongyaozhiguanglihe":
                case "yushenhuanyilihe":
                case "guangsuchuansuolihe":
                case "bainiaochaofenglihe":
                case "hanbinghuanyulihe":
                case "zhandouzhiyi":
                    // These requests send the bag id plus 10000, e.g. 3201 becomes 13201, the same
                    // offset that ResolveCrystal and ComboArtifact use.
                    NetSender.SendUseWingBox(_curSelectItemId + 10000);
                    break;
                case "shengdanmao":
                case "xueqiu":
                case "labazhou":
                case "jiaozi":
                case "yuanxiao":
                case "chouma":
                case "tanghulu":
                case "ruyifu":
                    EventCenter.Trigger("evt_show_activity", new object[] { "activity", "theme_exchange" });
                    CloseWindow();
                    break;
                case "alisuipian"://阿里碎片
                case "nezhasuipian":
                case "zhubajiesuipian":
                case "sunwukongsuipian":
                    UIPopup.Load("ui_warcraft", "warcraft_main", false);
                    CloseWindow();
                    break;
                case "pantao":
                    UIPopup.Load("ui_uproar_in_heaven", "main", false);
                    CloseWindow();
                    break;
                case "qifuling":
                    UIPopup.Load("ui_lucky_coming", "main", false);
                    CloseWindow();
                    break;
                case "hatch":
                    UIPopup.Load("ui_hatch", "hatch_main", false);
                    CloseWindow();
                    break;
                case "shenqisuipianlihe"://神器兑换
                    // This case reads itemInfo.id from the bag entry rather than using
                    // _curSelectItemId.
                    NetSender.SendFishMsg("item", "openrandom", "itemId", itemInfo.id);
                    break;
            }
        }

        void OnBagItemBuy(params object[] arr)
        {
            // arr[0] is the server's boxed int result code, mapped here to a string key that is
            // shown in a message box.
            int result = (int)arr[0];
            string msg = "";
            switch (result)
            {
                case 0://成功
                    msg = "string_goumaichenggong";
                    break;
                case 1://钻石不足
                    msg = "string_zuanshibuzu";
                    break;
                case 2://条件不满足
                    msg = "string_tishengvipdengjihou";
                    break;
                case 3://不存在这个道具
                    msg = "string_daojubucunzai";
                    break;
                case 4://非卖品
                    msg = "string_feimaipin";
                    break;
                case 5://活动进行中，此功能暂时不能购买
                    msg = "string_huodongyiguoqi";
                    break;
                case 6://等级达到限制，不可以购买
                    msg = "string_xiangou3ge";
                    break;
                case 7://没有加入公会
                    msg = "string_jiarugonghuicainengmai";
                    break;
            }
            MessageBox.Inst.Show(Config.Str(msg));
        }

        void OnBagItemChange(params object[] arr)
        {
            // Destroy takes effect only at the end of the frame, so the old and rebuilt cells
            // briefly exist together. InitScrollView then clears itemList and restores the
            // selection through click_bag_item.
            foreach (var item in itemList)
            {
                Destroy(item.gameObject);
            }
            InitScrollView();
        }

        private void ResolveCrystal()
        {
            // Confirm callback from the resolve case; it sends the selected id plus 10000.
            NetSender.RequestResolve(_curSelectItemId + 10000);
        }

        private void ComboArtifact()
        {
            // Confirm callback from the shenqisuipian case, with the same plus-10000 offset.
            NetSender.ComboArtifact(_curSelectItemId + 10000);
        }
    }
}
