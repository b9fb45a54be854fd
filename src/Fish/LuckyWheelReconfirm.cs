/*
 * Close-confirmation panel for the lucky wheel: it shows the offer again and either abandons the
 * activity, closing the main panel and notifying the server, or goes back to the buy flow.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class LuckyWheelReconfirm : MonoBehaviour
    {

        public Text purchaseGoldText;

        public Text totalGoldText;

        public Text couponText;

        public Text purchaseCouponText;

        public LuckyWheelMain luckyWheelMain;


        void Start()
        {

            Init();
        }

        void Update()
        {

        }

        void Init()
        {
            purchaseGoldText.text = Utils.AbbrWanGreatThan10000(ActivityLuckyWheelModel.purchaseGold);
            couponText.text = ActivityLuckyWheelModel.coupon.ToString();
            // Shows only the bonus, e.g. 10000 gold at 50 percent gives 5000.
            totalGoldText.text = Utils.GetGainNumberString(ActivityLuckyWheelModel.purchaseGold * ActivityLuckyWheelModel.purchaseMultiple / 100);
        }


        public void OnClickClose()
        {
            //确定关闭界面并请求服务关闭
            luckyWheelMain.OnClose();
            NetSender.LuckyWheelAbondon();

        }

        public void OnClickBuy()
        {
            luckyWheelMain.Buy();
            // Hidden after Buy so the confirmation box from Buy is not covered by this panel.
            gameObject.SetActive(false);
        }
    }
}
