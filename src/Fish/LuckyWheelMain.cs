/*
 * Drives the lucky-wheel activity panel: it shows the purchase offer, runs the buy flow, moves
 * into the spin layout, starts the spin and shows the result. Buy confirms, then InnerBuy either
 * calls NetSender.LuckyWheelBuy or, when conch is short, offers a top-up and waits for
 * evt_conch_success to retry. The lucky_wheel_buy event moves the panels into the spin layout and
 * only then allows one click on the start button, which starts LuckyWheelWheel; the wheel reports
 * back through OnRotateFinished. When activityStep is 2 at Start, the panel goes straight to the
 * spin layout and the result.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class LuckyWheelMain : MonoBehaviour
    {
        public LuckyWheelWheel luckyWheelWheel;
        public GameObject rightRoot;

        public GameObject bottomRoot;

        public LuckyWheelResult luckyWheelResult;

        public LuckyWheelReconfirm luckyWheelReconfirm;

        public GameObject startBtn;

        public GameObject closeBtn;

        public Text purchaseGoldText;

        public Text multipleText;

        public Text addGoldText2;

        public Text purchaseCouponText;

        public GameObject effectRoot;

        /// <summary>
        /// Length in seconds of the layout animation; also the delay before the start button
        /// accepts a click.
        /// </summary>
        private float firstStepTime = 0.6f;
        /// <summary>
        /// Set only after the layout animation ends and cleared on the first click, so a spin
        /// starts at most once per purchase.
        /// </summary>
        private bool allowClick;
        /// <summary>
        /// Marks that the purchase waits on a conch top-up; OnEventConchChange acts only while it
        /// is set.
        /// </summary>
        private bool isWaitForConchBuy;

        void OnEnable()
        {
            EventCenter.Listen("lucky_wheel_buy", StartPlayStep);
            EventCenter.Listen("evt_conch_success", OnEventConchChange);
        }

        void OnDisable()
        {
            EventCenter.Ignore("lucky_wheel_buy", StartPlayStep);
            EventCenter.Ignore("evt_conch_success", OnEventConchChange);
        }

        void Start()
        {
            InitUI();
            Audio.PlayEffect("activity_free_coin_effect", false, null);

            // Step 2 resumes a wheel that was already spun: the result is shown with the high
            // effect and the layout is set without animation.
            if (ActivityLuckyWheelModel.activityStep == 2)
            {
                luckyWheelResult.gameObject.SetActive(true);
                luckyWheelResult.ShowResult();
                luckyWheelResult.PlayEffectHigh();
                InitPlayStep();
            }
        }

        void Update()
        {

        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        void InitUI()
        {
            bottomRoot.SetActive(true);
            luckyWheelResult.gameObject.SetActive(false);
            luckyWheelReconfirm.gameObject.SetActive(false);

            long purchaseGold = ActivityLuckyWheelModel.purchaseGold;
            int purchaseMultiple = ActivityLuckyWheelModel.purchaseMultiple;
            // purchaseMultiple is a bonus percent, so the label adds 100, e.g. 50 is shown as
            // "150%".
            long purchaseTotle = purchaseGold * purchaseMultiple / 100;

            purchaseGoldText.text = Utils.AbbrWanGreatThan10000(purchaseGold);
            purchaseCouponText.text = ActivityLuckyWheelModel.coupon.ToString();
            multipleText.text = (purchaseMultiple + 100) + "%";
            addGoldText2.text = "x" + Utils.AbbrWanGreatThan10000(purchaseGold);
        }

        /// <summary>
        /// 点击购买
        /// </summary>
        public void Buy()
        {
            // Confirmation text carries the coupon price; only the OK branch goes on to InnerBuy.
            string str = string.Format(Config.Str("string_goumaixyzzz"), ActivityLuckyWheelModel.coupon);
            MessageBox.Inst.Show(delegate
            {
                this.InnerBuy();
            }, delegate
            {
                //点击取消按钮
            }, str);
        }

        private void InnerBuy()
        {
            int needCoupon = ActivityLuckyWheelModel.coupon;
            // Short on conch: the purchase is deferred until a top-up succeeds.
            if (HandlerPlayerProperty.inst.conch < needCoupon)
            {
                isWaitForConchBuy = true;
                this.BuyConch(needCoupon);
            }
            else
            {
                NetSender.LuckyWheelBuy();
                isWaitForConchBuy = false;
            }
        }

        private void BuyConch(int needCoupon)
        {
            // Looks up a product for the needed amount; without one the flow stops silently and
            // nothing is sent.
            string couponProdId = ShopData.inst.GetConponId(needCoupon);
            if (couponProdId == null)
            {
                return;
            }
            string str = string.Format(Config.Str("string_dianquanbuzuchongzhichenggonghouzhijiegoumai"), needCoupon, ShopData.inst.GetProduct(couponProdId).name, "幸运转转转");
            MessageBox.Inst.Show(delegate
            {
                NetSender.OrderTransaction(couponProdId);
            }, null, str);
        }


        /// <summary>
        /// 监听消耗点券消息
        /// </summary>
        /// <param name="arr"></param>
        public void OnEventConchChange(params object[] arr)
        {
            // The flag is cleared before anything else so one later conch event cannot buy twice;
            // the balance is checked again and a still-short balance sends nothing.
            if (isWaitForConchBuy)
            {
                isWaitForConchBuy = false;
                int needCoupon = ActivityLuckyWheelModel.coupon;
                if (HandlerPlayerProperty.inst.conch < needCoupon)
                {

                }
                else
                {
                    NetSender.LuckyWheelBuy();
                }
            }
        }

        /// <summary>
        /// Runs on lucky_wheel_buy: over firstStepTime the right panel slides out to x 1300, the
        /// wheel scales to 1 and moves to y -100 at the same time, and the bottom panel returns to
        /// the origin; clicks are allowed once the delay has passed.
        /// </summary>
        public void StartPlayStep(params object[] arr)
        {
            rightRoot.RunAction(GAction.MoveTo(firstStepTime, new Vector3(1300f, 0f, 0f)));
            var sizeScale = GAction.ScaleTo(firstStepTime, 1f, 1f, 1f).Ease(EaseType.CubicInOut);
            var pos = GAction.MoveTo(firstStepTime, new Vector3(0f, -100f, 0f)).Ease(EaseType.CubicInOut);
            var spawnFirst = GAction.Spawn(sizeScale, pos);
            luckyWheelWheel.gameObject.RunAction(spawnFirst);

            var pos2 = GAction.MoveTo(firstStepTime, Vector3.zero).Ease(EaseType.BackIn);
            bottomRoot.RunAction(GAction.Sequence(pos2));

            gameObject.RunAction(GAction.Sequence(GAction.DelayTime(firstStepTime), GAction.CallFunc(delegate
            {
                allowClick = true;
            })));
            effectRoot.SetActive(false);
            closeBtn.SetActive(false);
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        void InitPlayStep()
        {
            // Same end positions and scale as StartPlayStep, applied at once; the two have to stay
            // in step.
            rightRoot.transform.localPosition = new Vector3(1300f, 0f, 0f);
            luckyWheelWheel.transform.localPosition = new Vector3(0f, -100f, 0f);
            luckyWheelWheel.transform.localScale = Vector3.one;
            bottomRoot.transform.localPosition = Vector3.zero;
            effectRoot.SetActive(false);
            closeBtn.SetActive(false);
        }

        /// <summary>
        /// 开始旋转
        /// </summary>
        public void OnClickStartPlay()
        {
            // Guard against clicks during the layout animation and against a second spin.
            if (!allowClick)
            {
                return;
            }
            allowClick = false;
           
            // The button pops to 1.1 over 0.1 seconds, shrinks to 0 over 0.4 seconds, and only
            // then starts the wheel.
            var action = GAction.Sequence(GAction.ScaleTo(0.1f, 1.1f, 1.1f, 1f), GAction.ScaleTo(0.4f, 0f, 0f, 1f), GAction.CallFunc(delegate {
                luckyWheelWheel.StartRotate();
            }));
            startBtn.gameObject.RunAction(action);
            Audio.PlayEffect("activity_lucky_wheel_spin_start", false, null);

        }

        /// <summary>
        /// 转盘旋转结束
        /// </summary>
        public void OnRotateFinished()  //<- LuckyWheelWheel
        {
            // Waits 3 seconds after the wheel stops, then shows the result; a resultStep above 0
            // plays the high effect and anything else the low one.
            var action = GAction.DelayTime(3f);
            var end = GAction.Sequence(action, GAction.CallFunc(delegate
            {
             
                luckyWheelResult.gameObject.SetActive(true);
                luckyWheelResult.ShowResult();

                if (luckyWheelWheel.resultStep > 0)
                {
                    luckyWheelResult.PlayEffectHigh();
                }
                else
                {
                    luckyWheelResult.PlayEffectLow();
                }
             
                Audio.PlayEffect("activity_lucky_wheel_get_reward", false, null);
            }));
            gameObject.RunAction(end);
        }

        public void OnClickFinishButton()
        {
     
        }

        public void OnClose()
        {
            // Stops the loop sound started in Start before the panel is destroyed.
            Audio.StopEffect("activity_free_coin_effect");
            Destroy(gameObject);
          
        }

        /// <summary>
        /// 点击关闭
        /// </summary>
        public void OnClickClose()
        {
            // Closing only opens the confirmation panel; LuckyWheelReconfirm decides whether to
            // abandon or buy.
            luckyWheelReconfirm.gameObject.SetActive(true);
        }
    }
}
