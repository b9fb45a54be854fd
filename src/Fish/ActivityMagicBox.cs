/*
 * Drives the magic-box window from AllMagicData.inst. InitMaigc fills each box's reward icon and
 * count, then ShowInfo marks the used boxes, shows the spins left and starts a one-second
 * countdown. A spin sends magicbox_slot. The result event marks the won box, shows its reward and
 * asks for the box info again, and the "MAGIC_BASE_INFO" event that follows runs ShowInfo on the
 * new state. The countdown and the listeners live only while the window is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// Magic-box window: 30 boxes (positions 1 to 30, the children of grid in order; each with
    /// "icon", "num" and the "used" mark), the spins left and the time left today. A spin opens
    /// one unused box; the activity's end closes the window.
    /// </summary>
    public class ActivityMagicBox : WindowBase
    {
        public Transform grid;
        public Text labSlotTimes;
        public Text labLeftTime;

        /// <summary>
        /// This is the time from Utils.GetTimeStamp at which the day's time runs out; OnTick counts
        /// down to it.
        /// </summary>
        long endTime;

        void OnEnable()
        {
            EventCenter.Listen("MAGIC_BASE_INFO", OnEvtBaseInfo);
            EventCenter.Listen("MAGIC_SLOT_RESULT", OnEvtSlotResult);
            EventCenter.Listen("MAGIC_FINISH", OnEvtFinish);
        }

        void OnDisable()
        {
            // Stops the countdown so a disabled window does not keep ticking.
            CancelInvoke("OnTick");
            EventCenter.Ignore("MAGIC_BASE_INFO", OnEvtBaseInfo);
            EventCenter.Ignore("MAGIC_SLOT_RESULT", OnEvtSlotResult);
            EventCenter.Ignore("MAGIC_FINISH", OnEvtFinish);
        }

        public void InitMaigc()
        {
            var data = AllMagicData.inst;
            if (data == null)
                return;
            if (data.msgMagicRewardList != null)
            {
                foreach (var item in data.msgMagicRewardList.rewardArr)
                {
                    // A reward position outside 1 to grid.childCount has no cell and is skipped.
                    Transform cell = Cell(item.pos);
                    if (cell == null)
                        continue;
                    cell.Find("icon").GetComponent<Image>().sprite = Asset.LoadSprite("atlas_icon", Config.GetItemIcon(item.reward.name));
                    cell.Find("num").GetComponent<Text>().text = "x" + item.reward.count;
                }
            }
            ShowInfo(data.msgMagicBoxInfo);
        }

        public void OnBtnSlot()
        {
            var info = AllMagicData.inst == null ? null : AllMagicData.inst.msgMagicBoxInfo;
            if (info == null || !info.isOpen)
                return;
            // With no spins left or no free box, the server is not asked and the player gets a
            // two-second tip instead.
            if (info.slotTimes <= 0 || info.canUsePos.Count == 0)
            {
                MessageTip.Inst.Show("抽奖次数用完", 2);
                return;
            }
            NetSender.SendFishMsg("game", "magicbox_slot");
        }

        void ShowInfo(MsgMagicBoxInfo info)
        {
            if (info == null || !info.isOpen)
                return;
            // Every cell is set, not only the used ones, so a mark set earlier goes away when the
            // new info no longer lists that position.
            for (int pos = 1; pos <= grid.childCount; pos++)
                Cell(pos).Find("used").gameObject.SetActive(info.usedPositions.Contains(pos));
            labSlotTimes.text = info.slotTimes.ToString();
            // With a stamp of 1000 and dayLeftSeconds of 3600, endTime is 4600 and the first tick
            // shows 3600 left.
            endTime = Utils.GetTimeStamp() + info.dayLeftSeconds;
            OnTick();
            // Cancelling before InvokeRepeating keeps a repeated ShowInfo from starting a second
            // timer.
            CancelInvoke("OnTick");
            InvokeRepeating("OnTick", 1, 1);
        }

        void OnTick()
        {
            long left = endTime - Utils.GetTimeStamp();
            // A negative remainder shows as zero, and the timer stops once nothing is left.
            labLeftTime.text = Utils.FormatCountdown(left > 0 ? left : 0);
            if (left <= 0)
                CancelInvoke("OnTick");
        }

        Transform Cell(int pos)
        {
            // Positions are 1-based: with 30 children, pos 1 is child 0 and pos 30 is child 29,
            // and anything else gives null.
            return pos >= 1 && pos <= grid.childCount ? grid.GetChild(pos - 1) : null;
        }

        void OnEvtBaseInfo(object[] arr)
        {
            ShowInfo(AllMagicData.inst.msgMagicBoxInfo);
        }

        void OnEvtSlotResult(object[] arr)
        {
            var result = AllMagicData.inst.msgMagicSlotResult.slotResult;
            Transform cell = Cell(result.pos);
            if (cell != null)
                cell.Find("used").gameObject.SetActive(true);
            var reward = new MsgGiftItem(Config.GetItemId(result.reward.name), result.reward.count);
            GameReward.Inst.ShowReward(new List<MsgGiftItem> { reward });
            // The spin used one try; the box info is asked again for the new state.
            NetSender.RequestMagicInfo();
        }

        void OnEvtFinish(object[] arr)
        {
            CloseWindow();
        }
    }
}
