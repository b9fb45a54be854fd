/*
 * Runs a seven-grade lottery window: tabs pick a grade to preview, the pane shows progress and
 * that grade's six prizes, and the main button opens the fish book, jumps to the current grade's
 * tab, or calls NetSender.LotteryTask. The lottery_result event carries the won grade and prize
 * and starts a countdown for picking one of six face-down cards. A player pick or the timeout's
 * random pick flips that card to the won prize, the other cards are revealed, and a second
 * countdown or the continue button opens the final prize card and closes the window.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Fish
{
    public class LotteryWindow : WindowBase
    {
        public TextMeshProUGUI poolText;
        public Button mainButton;
        public Text mainBtnText;
        public TextMeshProUGUI textHigher;
        public GameObject groupContinue;
        public GameObject groupUnenough;

        public static GameObject card1;
        public static GameObject card2;
        public static GameObject card3;
        public static GameObject card4;
        public static GameObject card5;
        public static GameObject card6;
        /// <summary>
        /// Slot i holds the card for "prize" + (i + 1) of the grade being shown; ShowLotteryPane
        /// fills its "num", "name" and "icon" children.
        /// </summary>
        public GameObject[] cardArr = new GameObject[6];

        public Toggle toggle1;
        public Toggle toggle2;
        public Toggle toggle3;
        public Toggle toggle4;
        public Toggle toggle5;
        public Toggle toggle6;
        public Toggle toggle7;

        public static Text toggleText1;
        public static Text toggleText2;
        public static Text toggleText3;
        public static Text toggleText4;
        public static Text toggleText5;
        public static Text toggleText6;
        public Text[] toggleTextArr = new Text[6];

        public TextMeshProUGUI curLotteryName;
        public Slider poolSlide;
        public Text poolSlideText;

        public Slider fishSlide;
        public Text fishSlideText;

        public Text lotteryCount;
        /// <summary>
        /// Seconds left on lotteryCount, shared by CountDown and CountDown2; OnAfterCardAction sets
        /// it back to 10 between the two countdowns.
        /// </summary>
        private float countTime = 10;

        public Button btnContinue;


        public static LotteryCard cardBtn1;
        public static LotteryCard cardBtn2;
        public static LotteryCard cardBtn3;
        public static LotteryCard cardBtn4;
        public static LotteryCard cardBtn5;
        public static LotteryCard cardBtn6;
        /// <summary>
        /// Same order as cardArr, while card selection is 1-based, so card n is cardBtnArr[n - 1]
        /// and shows "prize" + n by default.
        /// </summary>
        public LotteryCard[] cardBtnArr = new LotteryCard[6];
        private int selectCardIndex = 0;

        public ScrollRect tabScrollRect;

        /// <summary>
        /// Static map from a prize item id, as a string, to its localization key; it is read by
        /// ShowLotteryPane.
        /// </summary>
        public static Dictionary<string, string> _nameDic = new Dictionary<string, string>();

        #region 抽奖动画
        public Animator animator;
        private static AnimatorStateInfo info;
        #endregion

        /// <summary>
        /// Id returned by RegisterPropertyEvent for the latest draw and sent on in OnDisable; being
        /// static, it keeps the last draw's value across window instances and is 0 before any draw.
        /// </summary>
        public static int evtId = 0;

        /// <summary>
        /// Grade 1 to 7 mapped to the localization key of its name, used for tab labels, the pane
        /// title and the draw confirmation text.
        /// </summary>
        public Dictionary<int, string> lotteryNameStr = new Dictionary<int, string>()
        {
            { 1,"string_putongchoujiang" },
            { 2,"string_qingtongchoujiang" },
            { 3,"string_baiyinchoujiang" },
            { 4,"string_huangjinchoujiang" },
            { 5,"string_baijinchoujiang" },
            { 6,"string_zhizunchoujiang" },
            { 7,"string_longgongchoujiang" },
        };

        /// <summary>
        /// Defaults only; OnEvtLotteryTask overwrites both with the server result before any card
        /// is flipped or the final card is opened.
        /// </summary>
        private int luckyGrade = 2;  //中奖档位
        private string luckyPrize = "prize2"; //奖品
        /// <summary>
        /// Mode key holding one of three fixed Chinese literals set in ShowLotteryPane and matched
        /// in OnBtnLottery; the visible label is localized separately, so a literal changed in one
        /// place must be changed in the other.
        /// </summary>
        private string mainBtnTextStr = "";

        private void Start()
        {
            // Cleared first because the dictionary is static and Add throws on a key that already
            // exists, which would happen the second time a window starts.
            _nameDic.Clear();
            _nameDic.Add("101", "string_jinbi");
            _nameDic.Add("102", "string_zuanshi");
            _nameDic.Add("103", "string_xunzhang");
            _nameDic.Add("104", "string_xunzhang");
            _nameDic.Add("3106", "string_jiguang1");
            _nameDic.Add("3107", "string_jiguang2");
            _nameDic.Add("3108", "string_jiguang3");
            _nameDic.Add("3109", "string_jiguang4");
            _nameDic.Add("3104", "string_kuangbao");
            _nameDic.Add("3110", "string_hedan");
            _nameDic.Add("3126", "string_chaojihedan");

            // Labels the tabs with the names of grades 1 to 7 through lotteryNameStr.
            for (int i = 0; i < 7; i++)
            {
                this.toggleTextArr[i].text = Config.Str(lotteryNameStr[i + 1]);
            }
            lotteryCount.gameObject.SetActive(false);
            btnContinue.gameObject.SetActive(false);

            // Listeners go in before CheckLotteryGrade so that selecting the current grade's
            // toggle reaches ShowLotteryPane and draws the first pane.
            toggle1.onValueChanged.AddListener(OnToggleValueChanged1);
            toggle2.onValueChanged.AddListener(OnToggleValueChanged2);
            toggle3.onValueChanged.AddListener(OnToggleValueChanged3);
            toggle4.onValueChanged.AddListener(OnToggleValueChanged4);
            toggle5.onValueChanged.AddListener(OnToggleValueChanged5);
            toggle6.onValueChanged.AddListener(OnToggleValueChanged6);
            toggle7.onValueChanged.AddListener(OnToggleValueChanged7);

            CheckLotteryGrade();
        }

        /// <summary>
        /// Selects the tab of the grade the pool has reached; Unity raises onValueChanged when isOn
        /// changes, which leads to OnToggleValueChange and ShowLotteryPane. A grade outside 1 to 7
        /// selects nothing.
        /// </summary>
        private void CheckLotteryGrade()
        {
            //检查当前的奖池进度
            int grade = Lottery.inst.GetCurLotteryGrade(Lottery.inst.lotteryPool);
            switch (grade)//根据当前奖池所在档位，勾选奖池的index（从1开始，索引以0起始）
            {
                case 1:
                    toggle1.isOn = true;
                    break;
                case 2:
                    toggle2.isOn = true;
                    break;
                case 3:
                    toggle3.isOn = true;
                    break;
                case 4:
                    toggle4.isOn = true;
                    break;
                case 5:
                    toggle5.isOn = true;
                    break;
                case 6:
                    toggle6.isOn = true;
                    break;
                case 7:
                    toggle7.isOn = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Redraws the pane for the tab's grade, compared against curGrade, the grade the pool has
        /// actually reached: below it the player is sent up to the current tab, above it the pool's
        /// progress toward that grade is shown, and on it the button offers a draw. Without enough
        /// caught fish, fish progress replaces all of this.
        /// </summary>
        private void ShowLotteryPane(int grade)
        {
            poolText.text = Utils.GetGainNumberString(Lottery.inst.lotteryPool);
            int curGrade = Lottery.inst.GetCurLotteryGrade(Lottery.inst.lotteryPool);          //当前奖池所在档位
            animator.Play("lottery_show_card", 0, 0f);
            //先判断捕鱼数量是否达到奖金鱼的领取条件
            if (Lottery.inst.lotteryFishNum < Lottery.lotteryNeedFish)
            {
                groupUnenough.gameObject.SetActive(true);
                groupContinue.gameObject.SetActive(false);
                textHigher.gameObject.SetActive(false);

                // Fish progress as a fraction, e.g. 30 fish of 100 needed gives 0.3 and the label
                // "30/100".
                fishSlide.value = (float)Lottery.inst.lotteryFishNum*1.0f / Lottery.lotteryNeedFish;
                fishSlideText.text = Lottery.inst.lotteryFishNum + "/" + Lottery.lotteryNeedFish;

                mainButton.gameObject.SetActive(true);
                mainBtnTextStr = "查看奖金鱼";
                mainBtnText.text = Config.Str("string_chakanjiangjinyu"); 

            }
            else
            {
                groupUnenough.gameObject.SetActive(false);
                mainButton.gameObject.SetActive(true);
                // A lower grade than the pool has reached; the button mode makes OnBtnLottery jump
                // back to the current grade's tab.
                if (grade < curGrade)//判断选择插槽奖池是否小于当前奖池
                {
                    groupContinue.gameObject.SetActive(false);
                    textHigher.gameObject.SetActive(true);
                    mainBtnTextStr = "前往抽奖";
                    mainBtnText.text = Config.Str("string_qianwangchoujiang");
                }
                else if (grade > curGrade)    //当前查看的奖池进度与积分奖池进度不一致，显示查看奖金鱼
                {
                    // A grade not yet reached: progress is measured against that grade's own
                    // threshold, e.g. pool 600 against 1000 gives 0.6.
                    groupContinue.gameObject.SetActive(true);
                    textHigher.gameObject.SetActive(false);

                    mainBtnTextStr = "查看奖金鱼";
                    mainBtnText.text = Config.Str("string_chakanjiangjinyu");
                    curLotteryName.text = Config.Str(lotteryNameStr[grade]);
                    poolSlideText.text = Lottery.inst.lotteryPool + "/" + Lottery.inst.GetCurGradeThreshold(grade);
                    poolSlide.value = (float)Lottery.inst.lotteryPool / Lottery.inst.GetCurGradeThreshold(grade);
                }
                else    //按钮显示：点击抽奖
                {
                    // The pool's own grade: progress is measured toward the next grade, so the bar
                    // shows how far the pool is from moving up.
                    groupContinue.gameObject.SetActive(true);
                    textHigher.gameObject.SetActive(false);

                    mainBtnTextStr = "点击抽奖";
                    mainBtnText.text = Config.Str("string_dianjichoujiang");
                    curLotteryName.text = Config.Str(lotteryNameStr[curGrade]);
                    poolSlideText.text = Lottery.inst.lotteryPool + "/" + Lottery.inst.GetCurGradeThreshold(curGrade + 1);
                    poolSlide.value = (float)Lottery.inst.lotteryPool / Lottery.inst.GetCurGradeThreshold(curGrade + 1);
                }
            }

            int idx = grade;
            var item = Config.GetLottery(idx);
            // Fills each card with the prize of the selected grade, not the current one, so
            // browsing tabs previews each grade's prizes.
            for (int i = 0; i < cardArr.Length; i++)
            {
                cardArr[i].transform.Find("num").GetComponent<Text>().text = Utils.GetGainNumberString(Config.GetLotteryPrizeNum(grade, "prize" + (i + 1)));
                // Every prize id configured for a grade has to be a key in _nameDic; the
                // Dictionary indexer throws KeyNotFoundException for any other id.
                cardArr[i].transform.Find("name").GetComponent<TextMeshProUGUI>().text = Config.Str(_nameDic[Config.GetLotterPrize(grade, "prize" + (i + 1)).ToString()]);
                cardArr[i].transform.Find("icon").GetComponent<Image>().sprite = Asset.LoadSprite("atlas_icon", Config.GetLotteryPrizeIcon(grade, "prize" + (i + 1)));
                int propID = Config.GetLotterPrize(grade, "prize" + (i + 1));
            }
        }

        public void OnToggleValueChanged1(bool isOn)
        {
            OnToggleValueChange(isOn, 1);
        }
        public void OnToggleValueChanged2(bool isOn)
        {
            OnToggleValueChange(isOn, 2);
        }
        public void OnToggleValueChanged3(bool isOn)
        {
            OnToggleValueChange(isOn, 3);
        }
        public void OnToggleValueChanged4(bool isOn)
        {
            OnToggleValueChange(isOn, 4);
        }
        public void OnToggleValueChanged5(bool isOn)
        {
            OnToggleValueChange(isOn, 5);
        }
        public void OnToggleValueChanged6(bool isOn)
        {
            OnToggleValueChange(isOn, 6);
        }
        public void OnToggleValueChanged7(bool isOn)
        {
            OnToggleValueChange(isOn, 7);
        }

        /// <summary>
        /// Shared handler for all seven tabs; index is the 1-based grade. Turning one toggle on
        /// redraws the pane, and the toggle being turned off only gets its font reset.
        /// </summary>
        private void OnToggleValueChange(bool isOn, int index)
        {
            if (isOn)
            {
                ShowLotteryPane(index);
                //动态调整目录位置
                if (index > 4)
                {
                    // Tabs 5 to 7 scroll the tab strip to its right end and tabs 1 to 4 to its
                    // left end, over 0.2 seconds, so the selected tab stays in view.
                    tabScrollRect.DOHorizontalNormalizedPos(1, 0.2f);
                }
                else
                {
                    tabScrollRect.DOHorizontalNormalizedPos(0, 0.2f);
                }
                // The selected tab uses the yellow font and the deselected one returns to blue,
                // found at the same index - 1 position.
                toggleTextArr[index - 1].font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            }
            else
            {
                toggleTextArr[index - 1].font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            }
        }

        private void OnEnable()
        {
            EventCenter.Listen("lottery_result", OnEvtLotteryTask);
            EventCenter.Listen("evt_lottery_card_btn", OnEvtLotteryCardBtn);
        }

        private void OnDisable()
        {
            // Passes on the property event registered by the last draw, then unsubscribes;
            // listeners are paired with OnEnable so a hidden window gets no events.
            EventCenter.Trigger(PropertyEvents.event_add_property, new object[] { LotteryWindow.evtId });
            EventCenter.Ignore("lottery_result", OnEvtLotteryTask);
            EventCenter.Ignore("evt_lottery_card_btn", OnEvtLotteryCardBtn);
        }

        /// <summary>
        /// The event array holds an int, a MsgLotteryTask.Reward and a value parsed as long; only
        /// the reward is used.
        /// </summary>
        private void OnEvtLotteryTask(params object[] arr)
        {
            int pID = (int)arr[0];
            MsgLotteryTask.Reward rsp = (MsgLotteryTask.Reward)arr[1];
            long lastScore = long.Parse(arr[2].ToString());

            // The reward level is 0-based while config grades start at 1, so level 0 becomes grade
            // 1.
            luckyGrade = rsp.level + 1; //档次
            luckyPrize = rsp.prize;  //奖品

            // 增加一条属性通知
            evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(25f, Config.GetLotteryPrizeNum(luckyGrade, luckyPrize), Config.GetLotterPrize(luckyGrade, luckyPrize));

            animator.Play("lottery_play2", 0, 0f);

            // Cards stay locked while the draw animation plays; WaitingLotteryPlay unlocks them
            // 1.75 seconds later.
            for (int i = 0; i < cardBtnArr.Length; i++)
            {
                cardBtnArr[i].isTouch = true;
            }
            Invoke("WaitingLotteryPlay", 1.75f);
        }

        /// <summary>
        /// Starts the pick phase: unlocks the cards and ticks CountDown once a second, first after
        /// 1 second. Only the label is reset to 10; countTime keeps its current value.
        /// </summary>
        private void WaitingLotteryPlay()
        {
            // 重置倒计时的时间
            lotteryCount.text = "10";
            lotteryCount.gameObject.SetActive(true);

            // 重置卡牌无法点击的状态
            for (int i = 0; i < cardBtnArr.Length; i++)
            {
                cardBtnArr[i].isTouch = false;
            }
            InvokeRepeating("CountDown", 1f, 1f);
        }

        /// <summary>
        /// Handles a manual card pick: locks all cards, stops the pick countdown, flips the chosen
        /// card to the won prize, then reveals the rest after 1 second.
        /// </summary>
        private void OnEvtLotteryCardBtn(params object[] arr)
        {
            // 禁用点击事件
            for (int i = 0; i < cardBtnArr.Length; i++)
            {
                cardBtnArr[i].isTouch = true;
            }

            // The card reports a 1-based index, hence the - 1 when indexing cardBtnArr.
            this.selectCardIndex = (int)arr[0];

            // 停止倒计时
            CancelInvoke("CountDown");
            lotteryCount.gameObject.SetActive(false);

            // 获取抽奖索引
            LotteryCard cardbtn = this.cardBtnArr[selectCardIndex - 1];
            // Whichever card is picked shows the server's prize; the pick only decides where it
            // appears.
            cardbtn.SetCardButtonInfo(luckyGrade, luckyPrize);

            cardbtn.ShowCardFlip(true);

            Invoke("OnAfterCardAction", 1f);
        }

        /// <summary>
        /// Second phase after the flip: reveals the other cards, shows the continue button and
        /// starts CountDown2 after 2 seconds.
        /// </summary>
        private void OnAfterCardAction()
        {
            // CountDown stops with countTime at 1, so it is set back to 10 for CountDown2.
            countTime = 10;
            lotteryCount.text = countTime.ToString();

            // 显示当前未选择的卡牌
            OnShowOtherCard(null);

            // 开启倒计时按钮关闭
            InvokeRepeating("CountDown2", 2f, 1f);
            lotteryCount.gameObject.SetActive(true);
            btnContinue.gameObject.SetActive(true);
        }

        /// <summary>
        /// Reveals the five unpicked cards so all six prizes still appear once: the card whose own
        /// slot holds the won prize shows the prize of the picked slot instead. Example: card 2
        /// picked and prize5 won gives card 2 prize5, card 5 prize2, the rest their own; if card 5
        /// was picked, nothing is swapped.
        /// </summary>
        private void OnShowOtherCard(object param)
        {
            for (int i = 1; i <= cardBtnArr.Length; i++)
            {
                LotteryCard cardbtn = this.cardBtnArr[i - 1];

                // 已经显示过了
                if (cardbtn.cardIndex == this.selectCardIndex)
                {
                    continue;
                }
                // 如果是中奖的，就要在这个地方显示另外一个礼物
                if ("prize" + i == luckyPrize)
                {
                    // Swap: this card takes the prize that the picked card would have shown.
                    cardbtn.SetCardButtonInfo(luckyGrade, "prize" + selectCardIndex);
                    cardbtn.ShowCardFlip(false);
                    continue;
                }
                // 只是单纯的显示其他卡牌的信息
                cardbtn.SetCardButtonInfo(luckyGrade, "prize" + i);
                cardbtn.ShowCardFlip(false);
            }
        }

        /// <summary>
        /// Acts on the mode set by ShowLotteryPane rather than on the visible label.
        /// </summary>
        public void OnBtnLottery()
        {
           string btnTxt = mainBtnTextStr;
            switch (btnTxt)
            {
                case "查看奖金鱼":
                    Asset.LoadPrefab(transform.parent, "ui_game", "fish_book", true);
                    break;
                case "前往抽奖":
                    // Re-selects the current grade's tab, which redraws the pane in the draw mode.
                    CheckLotteryGrade();
                    break;
                case "点击抽奖":
                    int lotteryGrade = Lottery.inst.GetCurLotteryGrade(Lottery.inst.lotteryPool);  //返回当前抽奖档位
                    // Points still needed for the next grade, e.g. next threshold 1000 with pool
                    // 800 gives 200, shown in the confirmation.
                    long tipScoreNow = Lottery.inst.GetCurGradeThreshold(lotteryGrade + 1) - Lottery.inst.lotteryPool;
                    // Below grade 7 the player confirms drawing now instead of growing the pool;
                    // at grade 7 there is no higher grade, so the request goes out at once.
                    if (lotteryGrade < 7)
                    {
                        MessageBox.Inst.Show(delegate
                        {
                            NetSender.LotteryTask();
                        }, null, string.Format(Config.Str("string_choujiangtishi"), Config.Str(lotteryNameStr[lotteryGrade + 1]), tipScoreNow));
                    }
                    else
                    {
                        NetSender.LotteryTask();
                    }
                    break;
            }
        }

        /// <summary>
        /// Pick countdown: from 10 the label shows 9 down to 1 over nine ticks, and the tenth tick,
        /// with countTime at 1, picks a card at random.
        /// </summary>
        private void CountDown()
        {
            if (countTime > 1)
            {
                countTime--;
                lotteryCount.text = countTime.ToString();
                return;
            }
            AiSelectCard();
            lotteryCount.gameObject.SetActive(false);
            CancelInvoke("CountDown");
        }

        /// <summary>
        /// Same ticking as CountDown; at the end it opens the final prize card with the won grade
        /// and prize and closes the window.
        /// </summary>
        private void CountDown2()
        {
            if (countTime > 1)
            {
                countTime--;
                lotteryCount.text = countTime.ToString();
                return;
            }
            // 隐藏一切不必要的UI显示倒计时信息
            CancelInvoke("CountDown2");
            lotteryCount.gameObject.SetActive(false);
            // 播放抽奖卡片的抽奖事件
            Asset.LoadPrefab<LotteryCard>(UI.view, "ui_lottery", "lottery_card", true).SetCardData(luckyGrade, luckyPrize);
            CloseWindow();
        }

        /// <summary>
        /// Timeout pick: same steps as a manual pick, on a card chosen by Random.Range, whose
        /// integer upper bound is exclusive, giving 0 to 5.
        /// </summary>
        private void AiSelectCard()
        {
            for (int i = 0; i < cardBtnArr.Length; i++)
            {
                cardBtnArr[i].isTouch = true;
            }

            // 随机获取任意一张卡牌
            int rand = Random.Range(0, cardArr.Length);

            // 获取抽奖索引
            LotteryCard cardbtn = this.cardBtnArr[rand];
            // Stored 1-based so OnShowOtherCard matches it the same way as a manual pick.
            selectCardIndex = rand + 1;
            cardbtn.SetCardButtonInfo(luckyGrade, luckyPrize);

            // 停止倒计时
            CancelInvoke("CountDown");
            lotteryCount.gameObject.SetActive(false);

            // 翻牌
            cardbtn.ShowCardFlip(true);
            // Waits 3 seconds here against 1 second after a manual pick before revealing the other
            // cards.
            Invoke("OnAfterCardAction", 3f);
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }

        /// <summary>
        /// Continue button: skips the rest of CountDown2 and opens the final card at once.
        /// </summary>
        public void OnBtnLotteryEnd()
        {
            // Cancelled first so the pending countdown cannot open the final card a second time.
            CancelInvoke("CountDown2");
            Asset.LoadPrefab<LotteryCard>(UI.view, "ui_lottery", "lottery_card", true).SetCardData(luckyGrade, luckyPrize);
            CloseWindow();
        }
    }
}
