/*
 * Runs a three-entry recharge gift panel: entries are numbered 1 to 3, each backed by
 * ShopData.newRechargeGiftInfos[idx - 1] and prices[idx - 1], with a wing preview for the selected
 * one. Start previews the first entry not yet bought and starts a once-per-second countdown to
 * giftEndTime. Clicking an entry once selects it and clicking it again starts a purchase. The
 * penny_charge_success event then marks the bought entry locally and moves the selection on; once
 * all three are bought it fires hide_new_gift_btn and destroys the panel, as the countdown also
 * fires that event on expiry.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Spine.Unity;

namespace Fish
{
    public class NewerShopGift : MonoBehaviour
    {
        public GameObject sold_out1;
        public GameObject sold_out2;
        public GameObject sold_out3;

        public GameObject wing_root;
        public GameObject wing;

        public GameObject node_wing1;
        public GameObject node_wing2;
        public GameObject node_wing3;

        public GameObject select1;
        public GameObject select2;
        public GameObject select3;

        public GameObject tuijian;

        /// <summary>
        /// Wing prefab names in the ui_wing bundle, one per entry.
        /// </summary>
        public string wingId1;
        public string wingId2;
        public string wingId3;

        public TextMeshProUGUI left_time;
        /// <summary>
        /// curIndex drives the two-click purchase; orderIndex remembers the entry being bought, so
        /// the success handler and DoOrderTransaction act on the same one.
        /// </summary>
        private int curIndex;
        private int orderIndex;
        /// <summary>
        /// Per-entry prices, indexed like the gift list and compared with the player's conch.
        /// </summary>
        public int[] prices;

        private void OnEnable()
        {
            EventCenter.Listen("penny_charge_success", OnEvtPennySuccess);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("penny_charge_success", OnEvtPennySuccess);
        }

        void OnEvtPennySuccess(params object[] arr)
        {
            select1.SetActive(false);    // 取消选中状态
            select2.SetActive(false);
            select3.SetActive(false);
            if (ShopData.inst.newRechargeGiftInfos != null && ShopData.inst.newRechargeGiftInfos.Count >= 3)
            {
                // buy_count is raised locally at orderIndex, so this relies on OnBtnItem having
                // set orderIndex for the purchase; tuijian then stays visible only while the third
                // entry is unbought.
                ShopData.inst.newRechargeGiftInfos[orderIndex - 1].buy_count += 1;
                sold_out1.SetActive(ShopData.inst.newRechargeGiftInfos[0].buy_count > 0);
                sold_out2.SetActive(ShopData.inst.newRechargeGiftInfos[1].buy_count > 0);
                sold_out3.SetActive(ShopData.inst.newRechargeGiftInfos[2].buy_count > 0);
                tuijian.SetActive(ShopData.inst.newRechargeGiftInfos[2].buy_count == 0);
            }

            // Previews the first unbought entry; if all are bought none is selected and the block
            // below destroys the panel.
            foreach (var item in ShopData.inst.newRechargeGiftInfos)
            {
                if (item.buy_count <= 0)
                {
                    OnBtnItemName(ShopData.inst.newRechargeGiftInfos.IndexOf(item) + 1);
                    break;
                }
            }

            if (ShopData.inst.newRechargeGiftInfos[0].buy_count > 0 && ShopData.inst.newRechargeGiftInfos[1].buy_count > 0
                && ShopData.inst.newRechargeGiftInfos[2].buy_count > 0)
            {
                EventCenter.Trigger("hide_new_gift_btn");
                Object.Destroy(this.gameObject);
            }
        }

        private void Start()
        {
            // Only previews the entry through OnBtnItemName without setting curIndex, so the first
            // click on it selects it again and a second click buys.
            foreach (var item in ShopData.inst.newRechargeGiftInfos)
            {
                if (item.buy_count <= 0)
                {
                    OnBtnItemName(ShopData.inst.newRechargeGiftInfos.IndexOf(item) + 1);
                    break;
                }
            }

            // The label is filled at once because the first Tick runs one second later.
            left_time.text = FormatCountdown(ShopData.inst.giftEndTime - Utils.GetTimeStamp());
            InvokeRepeating("Tick", 1, 1);

            if (ShopData.inst.newRechargeGiftInfos != null && ShopData.inst.newRechargeGiftInfos.Count >= 3)
            {
                sold_out1.SetActive(ShopData.inst.newRechargeGiftInfos[0].buy_count > 0);
                sold_out2.SetActive(ShopData.inst.newRechargeGiftInfos[1].buy_count > 0);
                sold_out3.SetActive(ShopData.inst.newRechargeGiftInfos[2].buy_count > 0);
                tuijian.SetActive(ShopData.inst.newRechargeGiftInfos[2].buy_count == 0);
            }
        }

        /// <summary>
        /// Over a full day only days and whole hours are shown, e.g. 90061 seconds gives 1 day and
        /// 1 hour; otherwise hours, minutes and seconds use two digits, e.g. 3725 gives 01:02:05.
        /// </summary>
        public static string FormatCountdown(long seconds)
        {
            if (seconds < 0)
                return "00:00:00"; // 处理时间已过的情况

            // 如果时长超过1天，显示天和小时
            if (seconds > 86400)
            {
                long days = seconds / 86400;
                long remainingHours = (seconds % 86400) / 3600;
                return string.Format("剩余时间:{0}天{1}小时", days, remainingHours);
            }

            // 计算小时、分钟和秒
            seconds %= 86400; // 只保留当天内剩余的秒数
            long hours = seconds / 3600;
            seconds -= hours * 3600;

            long minutes = seconds / 60;
            seconds -= minutes * 60;

            // 格式化为HH:MM:SS，保证两位数格式
            return string.Format("剩余时间:{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
        }

        void Tick()
        {
            long time = ShopData.inst.giftEndTime - Utils.GetTimeStamp();           // => 剩余秒数
            if (time > 0)
            {
                left_time.text = FormatCountdown(time);                        // => 剩余时间组件文本格式化
            }
            else
            {
                CancelInvoke("Tick");                                                 // => 时间过了则取消Tick函数的调用
                left_time.gameObject.SetActive(false);                                    // => 隐藏该剩余时间组件
                // Tick has already stopped itself; this event tells listeners the countdown has
                // ended.
                EventCenter.Trigger("hide_new_gift_btn");
            }
        }

        // 右侧点击
        public void OnBtnItem(int idx)
        {
            // Bought entries ignore clicks. On the second click, a conch balance below the price
            // goes to StoreEx with the entry's productId; otherwise a message box is shown whose
            // confirm callback is DoOrderTransaction.
            if (ShopData.inst.newRechargeGiftInfos[idx - 1].buy_count > 0)
            {
                return;
            }

            // 点击一次是选中，点击两次才支付
            if (curIndex == idx)
            {
                orderIndex = idx;

                if (HandlerPlayerProperty.inst.conch < prices[idx - 1])
                {
                    StoreEx.inst.Buy(ShopData.inst.newRechargeGiftInfos[orderIndex - 1].productId, "", "新手礼包", prices[idx - 1]);
                }
                else
                {
                    MessageBox.Inst.Show(DoOrderTransaction, null, string.Format(Config.Str("string_xiaohaodianquanduihuan"), prices[idx - 1], "", "新手礼包"));
                }
            }
            else
            {
                curIndex = idx;
                OnBtnItemName(idx);
            }
        }

        void DoOrderTransaction()
        {
            // Uses orderIndex, set on the second click, rather than curIndex.
            NetSender.OrderTransaction(ShopData.inst.newRechargeGiftInfos[orderIndex - 1].productId);
        }

        // 关闭按钮
        public void OnBtnClose()
        {
            Destroy(this.gameObject);
        }

        // 点击翅膀按钮
        public void OnBtnItemName(int idx)
        {
            // The previous preview is destroyed first so only one wing exists; idx 1 and 2 pick
            // their wings and any other value shows the third.
            if (wing != null) { Destroy(wing); wing = null; }
            if (idx == 1)
            {
                wing = Asset.LoadPrefab(wing_root.transform, "ui_wing", wingId1);
                ShowWingEffect();
                node_wing1.SetActive(true);
                node_wing2.SetActive(false);
                node_wing3.SetActive(false);

                select1.SetActive(true);
                select2.SetActive(false);
                select3.SetActive(false);
            }
            else if (idx == 2)
            {
                wing = Asset.LoadPrefab(wing_root.transform, "ui_wing", wingId2);
                ShowWingEffect();
                node_wing1.SetActive(false);
                node_wing2.SetActive(true);
                node_wing3.SetActive(false);

                select1.SetActive(false);
                select2.SetActive(true);
                select3.SetActive(false);
            }
            else
            {
                wing = Asset.LoadPrefab(wing_root.transform, "ui_wing", wingId3);
                ShowWingEffect();
                node_wing1.SetActive(false);
                node_wing2.SetActive(false);
                node_wing3.SetActive(true);

                select1.SetActive(false);
                select2.SetActive(false);
                select3.SetActive(true);
            }
        }

        // 设置翅膀效果
        public void ShowWingEffect()
        {
            if (wing == null)
                return;

            // 设置默认缩放
            Transform leftWing = wing.transform.Find("left");
            Transform rightWing = wing.transform.Find("right");
            if (leftWing != null)
            {
                leftWing.localScale = new Vector3(1f, 1f, 1f);
            }
            if (rightWing != null)
            {
                rightWing.localScale = new Vector3(1f, 1f, 1f);
            }

            // 播放spine动画
            SkeletonGraphic[] sList = wing.GetComponentsInChildren<SkeletonGraphic>();
            if (sList != null)
            {
                foreach (SkeletonGraphic s in sList)
                {
                    // Queues a looping standby animation on track 0 of every Spine graphic under
                    // the wing.
                    s.AnimationState.AddAnimation(0, "standby", true, 0f);
                }
            }

            // change components layer
            Transform[] tfArr = wing.GetComponentsInChildren<Transform>(true);
            // Includes inactive children, so objects enabled later are on the UI layer too.
            foreach (Transform tf in tfArr)
            {
                tf.gameObject.layer = LayerMask.NameToLayer("UI");
            }

            // 播放动作
            Animator animator = wing.GetComponentInChildren<Animator>();
            // Only the first Animator found plays Show2.
            if (animator != null)
            {
                animator.Play("Show2");
            }
        }
    }
}
