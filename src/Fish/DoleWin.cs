/*
 * Result window for the dole wheel. Start dresses the wheel for the bought gift and requests the
 * lottery. The "dole_win" reply spins the wheel once or twice and builds the extra text from each
 * multiple. It then shows the total and a collect button that collects by itself after ten
 * seconds. Collecting plays the reward animation, and when that finishes this window closes and
 * "dole_main" reopens if the event is still running. The property event registered on a win is
 * triggered when the window is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class DoleWin : WindowBase
    {
        public Animator anim;
        public DoleReel reel;

        public Image reelFrame;
        public Image reelCenter;
        public Transform reelRoot;

        public Text gold;
        public TextMeshProUGUI extra;
        public Text total;

        public GameObject btnGet;

        public Text countdown;
        public GameObject effect1;
        public GameObject effect2;

        int _countdown;

        int evtId;

        void Start()
        {
            // When gift1 exists and was not the gift bought, the wheel frame and center switch to
            // other sprites.
            if (DoleData.inst.info.gift1 != null)
            {
                if (DoleData.inst.info.gift1.prodId != DoleData.inst.buyGift.prodId)
                {
                    reelFrame.sprite = Asset.LoadSprite("atlas_dole", "dole_turntable_yellow");
                    reelCenter.sprite = Asset.LoadSprite("atlas_dole", "dole_purple_luck");
                }
            }

            gold.text = Utils.GetGainNumberString(DoleData.inst.buyGift.gold);
            btnGet.SetActive(false);

            DoleData.inst.SetReel(reelRoot, DoleData.inst.buyGift);
            anim.Play("dole_win");

            NetSender.DoleLottery();
        }

        void OnEnable()
        {
            EventCenter.Listen("dole_win", OnEvtWin);
            EventCenter.Listen("lottery_reward_ani_finish", OnEvtRewardAnimFinish);
        }

        void OnDisable()
        {
            EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
            EventCenter.Ignore("dole_win", OnEvtWin);
            EventCenter.Ignore("lottery_reward_ani_finish", OnEvtRewardAnimFinish);
        }


        void OnEvtWin(object[] arr)
        {
            reel.Reel(DoleData.inst.win.index[0]);

            // 7.3 s matches DoleReel's 1.3 s delay plus its two 3 s spins, so Reel1End fires as
            // the wheel stops.
            Invoke("Reel1End", 7.3f);

            evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(60, DoleData.inst.win.goldTotal, 101);
        }

        void Reel1End()
        {
            effect2.SetActive(true);
            // wheelShowType 1 shows the multiple as a percent, so 0.5 gives "50%". Any other type
            // shows the multiple times the bought gold, so 0.5 of 20000 gives AbbrWan(10000).
            if (DoleData.inst.info.wheelShowType == 1)
            {
                extra.text =
                    string.Format("{0}%", DoleData.inst.win.multiple[0] * 100);
            }
            else
            {
                extra.text =
                    string.Format("{0}", Utils.AbbrWan((long)(DoleData.inst.win.multiple[0] * DoleData.inst.buyGift.gold)));
            }
            
            // An index[1] of -1 means no second spin. Otherwise the wheel turns by the difference
            // of the two indexes, because DoleReel rotates from where the first spin stopped.
            if (DoleData.inst.win.index[1] != -1)
            {
                reel.Reel(DoleData.inst.win.index[1] - DoleData.inst.win.index[0], true);
                Invoke("Reel2End", 7.3f);
            }
            else
            {
                effect1.SetActive(true);
                Invoke("ReelEnd", 0.5f);
            }
        }

        void Reel2End()
        {
            effect1.SetActive(true);
            if (DoleData.inst.info.wheelShowType == 1)
            {
                extra.text =
                    string.Format("{0}%+{1}%", DoleData.inst.win.multiple[0] * 100, DoleData.inst.win.multiple[1] * 100);
            }
            else
            {
                extra.text =
                    string.Format("{0}+{1}",
                        Utils.AbbrWan((long)(DoleData.inst.win.multiple[0] * DoleData.inst.buyGift.gold)),
                        Utils.AbbrWan((long)(DoleData.inst.win.multiple[1] * DoleData.inst.buyGift.gold)));
            }

            Invoke("ReelEnd", 0.5f);
        }

        void ReelEnd()
        {
            Invoke("ShowGet", 0.5f);

            // The factor is cut to one decimal before scaling. Gold 10000 with multiples 0.5 and
            // 0.25 gives (long)17.5 = 17, then 10000 * 17 / 10 = 17000.
            var g = DoleData.inst.buyGift.gold * (long)((1 + DoleData.inst.win.multiple[0] + DoleData.inst.win.multiple[1]) * 10) / 10;

            total.text = Utils.GetGainNumberString(g);

            total.color = new Color(1, 1, 1, 0);
            total.gameObject.RunAction(GAction.Sequence(GAction.FadeTo(0.4f, 1)));
        }

        void ShowGet()
        {
            btnGet.SetActive(true);

            var img = btnGet.GetComponent<Image>();
            img.color = new Color(1, 1, 1, 0);
            img.gameObject.RunAction(GAction.Sequence(GAction.FadeTo(0.4f, 1)));

            // The count drops before each check, so the text shows 9 down to 1. The tenth tick,
            // ten seconds after the button appears, collects by itself.
            _countdown = 10;
            InvokeRepeating("Countdown", 1, 1);
        }

        void Countdown()
        {
            if (--_countdown <= 0)
            {
                OnBtnGet();
            }
            else
            {
                countdown.text = _countdown.ToString();
            }
        }

        public void OnBtnGet()
        {
            countdown.gameObject.SetActive(false);
            CancelInvoke("Countdown");

            // The prize is item 101 for win.goldTotal, tied to the property event id registered in
            // OnEvtWin.
            var myprizes = new List<MsgGiftItem>();
            var prize = new MsgGiftItem(101, (long)DoleData.inst.win.goldTotal, evtId);
            myprizes.Add(prize);
            
            GameReward.Inst.ShowReward(myprizes, DoleData.inst.win.artifactAddition, true);
        }
        
        void OnEvtRewardAnimFinish(object[] arr)
        {
            CloseWindow();
            
            if (DoleData.inst.info.endTime > Utils.GetTimeStamp())
            {
                UIPopup.Load("ui_dole", "dole_main", true);
            }
        }
    }
}
