/*
 * Purchase window for the dole event, with two gifts side by side. On start it requests fresh data
 * and hides the price and buy parts. The "dole_update" reply fills both sides, shows those parts
 * and starts the countdown. A buy goes either to the store or, after the player confirms, to a
 * server order. The "dole_buy" reply plays the matching side's animation and swaps this window for
 * the "dole_win" popup. Disabling the window also shows the lobby notice.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class DoleMain : WindowBase
    {
        public Animator anim;
        public TextMeshProUGUI countdown;

        public Image extraLeft;
        public Image extraRight;
        public Text buyTxtLeft;
        public Text buyTxtRight;
        public Text extraTxtLeft;
        public Text extraTxtRight;

        public Transform reelLeftRoot;
        public Transform reelRightRoot;

        public Text priceLeft;
        public Text priceRight;

        public GameObject addition;
        public Image addLeftIcon;
        public Text addLeftCount;
        public Image addRightIcon;
        public Text addRightCount;
        
        public GameObject LeftPart;
        public GameObject RightPart;
        public GameObject LeftBuyIcon;
        public GameObject LeftBuyText;
        public GameObject RightBuyIcon;
        public GameObject RightBuyText;
        
        /// <summary>
        /// Set for one second after a buy click, so any second click in that time is ignored.
        /// </summary>
        private bool btnClicked = false;

        void Start()
        {
            NetSender.DoleUpdate();
            HideSensitiveInfo();
        }

        void OnEnable()
        {
            EventCenter.Listen("dole_update", OnEvtUpdate);
            EventCenter.Listen("dole_buy", OnEvtBuy);
        }

        void OnDisable()
        {
            LobbyPopNotice.inst.ShowNotice();
            EventCenter.Ignore("dole_update", OnEvtUpdate);
            EventCenter.Ignore("dole_buy", OnEvtBuy);
        }
        
        //隐藏敏感信息UI做审核用
        private void HideSensitiveInfo()
        {
            LeftPart.SetActive(false);
            RightPart.SetActive(false);
            LeftBuyIcon.SetActive(false);
            LeftBuyText.SetActive(false);
            RightBuyIcon.SetActive(false);
            RightBuyText.SetActive(false);
        }

        private void ShowSensitiveInfo()
        {
            LeftPart.SetActive(true);
            RightPart.SetActive(true);
            LeftBuyIcon.SetActive(true);
            LeftBuyText.SetActive(true);
            RightBuyIcon.SetActive(true);
            RightBuyText.SetActive(true);
        }

        void OnEvtUpdate(object[] arr)
        {
            ShowSensitiveInfo();
            
            long dif = DoleData.inst.info.endTime - Utils.GetTimeStamp();

            countdown.text = Utils.FormatCountdown(dif);
            // The countdown text is set at once above, and the repeating tick carries it on from
            // one second later.
            InvokeRepeating("OnTick", 1, 1);

            // The sprite name carries maxMultiple times 100, so a maxMultiple of 2 loads
            // "dole_txt_yellow_200".
            string leftSpr = string.Format("dole_txt_yellow_{0}", DoleData.inst.info.gift1.maxMultiple * 100);
            string rightSpr = string.Format("dole_txt_purple_{0}", DoleData.inst.info.gift2.maxMultiple * 100);
    
            extraLeft.sprite = Asset.LoadSprite("atlas_dole", leftSpr);
            extraRight.sprite = Asset.LoadSprite("atlas_dole", rightSpr);

            buyTxtLeft.text = Utils.AbbrWan(DoleData.inst.info.gift1.gold);
            buyTxtRight.text = Utils.AbbrWan(DoleData.inst.info.gift2.gold);

            // gold is widened to long before the multiply so that large products do not overflow
            // int. Gold 50000 with maxMultiple 3 gives 150000 before formatting.
            long goldLeft = (long)DoleData.inst.info.gift1.gold * DoleData.inst.info.gift1.maxMultiple;
            long goldRight = (long)DoleData.inst.info.gift2.gold * DoleData.inst.info.gift2.maxMultiple;

            extraTxtLeft.text = Utils.MoneyFormat(goldLeft, 5);
            extraTxtRight.text = Utils.MoneyFormat(goldRight, 5);

            DoleData.inst.SetReel(reelLeftRoot, DoleData.inst.info.gift1);
            DoleData.inst.SetReel(reelRightRoot, DoleData.inst.info.gift2);

            priceLeft.text = DoleData.inst.info.gift1.price.ToString();
            priceRight.text = DoleData.inst.info.gift2.price.ToString();

            // Only the right-side count decides whether the addition row shows, and both sides are
            // filled when it does. Otherwise the row keeps the state it already has.
            if (DoleData.inst.info.rightAddItemCount > 0)
            {
                addition.SetActive(true);

                addLeftIcon.sprite = Asset.LoadSprite("atlas_icon", DoleData.inst.info.leftAddItemIcon);
                addLeftCount.text = DoleData.inst.info.leftAddItemCount.ToString();

                addRightIcon.sprite = Asset.LoadSprite("atlas_icon", DoleData.inst.info.rightAddItemIcon);
                addRightCount.text = DoleData.inst.info.rightAddItemCount.ToString();
            }
        }

        void OnTick()
        {
            long dif = DoleData.inst.info.endTime - Utils.GetTimeStamp();
            // At exactly zero the text still shows a zero countdown; the tick stops at the first
            // negative difference.
            if (dif >= 0)
            {
                countdown.text = Utils.FormatCountdown(dif);
            }
            else
            {
                CancelInvoke("OnTick");
            }
        }

        /// <summary>
        /// Both buy buttons pass their own gift's price and product id to Buy, and do nothing while
        /// btnClicked is set.
        /// </summary>
        public void OnBtnBuyLeft()
        {
            if (!btnClicked)
            {
                Buy(DoleData.inst.info.gift1.price, DoleData.inst.info.gift1.prodId);
            }
        }

        public void OnBtnBuyRight()
        {
            if (!btnClicked)
            {
                Buy(DoleData.inst.info.gift2.price, DoleData.inst.info.gift2.prodId);
            }
        }

        void Buy(int price, string prodId)
        {
            btnClicked = true;
            Invoke("ReleseBtn", 1);
            // With less conch than the price, the gift is bought through the store. Otherwise the
            // player confirms in a message box, and then the order for the product id is sent to
            // the server.
            if (HandlerPlayerProperty.inst.conch < price)
            {
                StoreEx.inst.Buy(prodId, "", "超值大转盘", price);
            }
            else
            {
                MessageBox.Inst.Show(
                () =>
                {
                    DoOrderTransaction(prodId);
                }, null, string.Format(Config.Str("string_goumaichaozhidazhuanpan"), price));
            }
        }
        
        void ReleseBtn(){
            btnClicked = false;
        }

        void DoOrderTransaction(string prodId)
        {
            NetSender.OrderTransaction(prodId);
        }
        
        void OnEvtBuy(object[] arr)
        {
            // The buyGift product id picks the animation: gift1's id plays "dole_left" and any
            // other id plays "dole_right". After 0.67 s, GotoWin closes this window and opens
            // "dole_win".
            anim.Play(DoleData.inst.info.gift1.prodId == DoleData.inst.buyGift.prodId ? "dole_left" : "dole_right");
            Invoke("GotoWin", 0.67f);
        }

        void GotoWin()
        {
            CloseWindow();
            UIPopup.Load("ui_dole", "dole_win", false);
        }
    }
}
