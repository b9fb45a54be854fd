/*
 * Shows the wheel outcome and pays it out. The bonus percent comes from wheelInfo at the stored
 * round and index; ShowResult notifies the server and starts a countdown from 10 to 0, one step a
 * second, and when it runs out GetReward sends the gift and closes the main panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class LuckyWheelResult : MonoBehaviour
    {
        public Text buyGold;

        public Text buyMultiple;

        public Text totleGold;

        public Text timeCounter;

        public GameObject effectLow;

        public GameObject effectHigh;

        public LuckyWheelMain luckyWheelMain;


        /// <summary>
        /// Seconds shown by countDown; it shows 10 down to 0, so the reward comes on the twelfth
        /// call, about 12 seconds after ShowResult.
        /// </summary>
        int timer = 10;

        void Start()
        {
            SetText();
        }

        void Update()
        {

        }

        public void ShowResult()
        {
            Debug.Log("lucky  ShowResult");
            Invoke("countDown", 1f);

            //发送请求通知服务器
            NetSender.LuckyWheelFinish();
        }

        public void PlayEffectLow()
        {
            effectLow.SetActive(true);
            effectHigh.SetActive(false);
        }

        public void PlayEffectHigh()
        {
            effectLow.SetActive(false);
            effectHigh.SetActive(true);
        }

        private void SetText()
        {
            long purchaseGold = ActivityLuckyWheelModel.purchaseGold;
            int purchaseMultiple = GetResult();
            
            // Output is stake plus bonus, e.g. 10000 gold at 30 percent gives 3000 bonus, "130%"
            // and a total of 13000.
            long purchaseTotle = purchaseGold * purchaseMultiple / 100;

            buyGold.text = Utils.GetGainNumberString(purchaseGold);     //投入的金币
            buyMultiple.text = (purchaseMultiple + 100) + "%";          //倍率
            totleGold.text = Utils.GetGainNumberString(purchaseTotle + purchaseGold) ;   //产出金币
        }
        
        void countDown()
        {
            if (timer >= 0)
            {
                timeCounter.text = this.timer.ToString();
                timer--;
                Invoke("countDown", 1f);
            }
            else
            {
                GetReward();
                //关闭界面
                luckyWheelMain.OnClose();
            }
        }

        public void GetReward()
        {
            // Stake plus bonus as in SetText, computed in float and cut to int, e.g. 10000 / 100 *
            // 30 + 10000 = 13000.
            int item = (int)(ActivityLuckyWheelModel.purchaseGold / 100f * GetResult() + ActivityLuckyWheelModel.purchaseGold);
            int addition1 = ActivityLuckyWheelModel.otherAddGold;
            MsgGiftItem msgGift = new MsgGiftItem(101, (long)(item + addition1), -2);
            List<MsgGiftItem> list = new List<MsgGiftItem>();
            list.Add(msgGift);

            MsgArtifactAddition addition = new MsgArtifactAddition();
            addition.itemId = 101;
            // Extra gold as a whole percent of the payout, e.g. 1300 extra on 13000 gives 10.
            addition.ratio = Mathf.RoundToInt((float)addition1 / (float)item * 100f);
            GameReward.Inst.ShowReward(list, addition, true);
            luckyWheelMain.OnClose();
        }

        //读取结果
        public int GetResult()
        {
            var info = ActivityLuckyWheelModel.wheelInfo;
            int round = ActivityLuckyWheelModel.resultRound;
            int index = ActivityLuckyWheelModel.resultIndex;
            // wheelInfo is indexed by round, then by slot, and holds the bonus percent.
            return info[round][index];
        }
    }
}
