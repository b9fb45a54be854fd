/*
 * Runs the mermaid coin-pick window: twelve MermaidCoin slots, a running score and two hearts.
 * Draw results arrive through the mini_game_draw event. Each result records the revealed slot,
 * reveals that coin, and either rolls the score up by the win and flies gold, or (for a witch)
 * lets the coin raise mini_break_heart, which sends ink to a heart. When the server flag is
 * positive or all coins are revealed, ShowEnd schedules the reveal of the rest, hides the window,
 * shows the big win and may open the rating popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

namespace Fish
{
    public class MermaidGame : WindowBase
    {
        public int coinNum = 12;
        public MermaidCoin[] coins = new MermaidCoin[12];
        /// <summary>
        /// Slot indices already revealed, in reveal order; CheckContains returns true for slots not
        /// in this list.
        /// </summary>
        public List<int> _coinFliped = new List<int>();
        /// <summary>
        /// Coin of the latest draw; ShowGoldFly starts its gold from this coin's position.
        /// </summary>
        MermaidCoin coin;
        public int curScore = 0;
        public int loc = 0;
        public bool isEnd = false;
        private int evtId = 0;
        /// <summary>
        /// Id from the property event registered on each draw; each draw overwrites it, and BigWin
        /// triggers the latest one.
        /// </summary>
        private int tempEvtId = 0;
        public Text textScore;
        public MermaidHeartBreak heart1;
        public MermaidHeartBreak heart2;
        MermaidInk ink;
        public Image mask;
        /// <summary>
        /// Counts only the first broken heart: the first witch goes to heart1 and every later one
        /// goes to heart2.
        /// </summary>
        int heartNum = 0;
        /// <summary>
        /// Set once heart1's break animation has started; later ink waits less when it is true.
        /// </summary>
        bool isHeartBreakEnd = false;

        // Start is called before the first frame update
        void Start()
        {
            ShowGoldFlash();
            // Intro: the mask fades in while the panel pops from 0.2 scale past 1.1 to 1.
            mask.gameObject.RunAction(GAction.FadeTo(0.417f, 0.9f));
            anchor.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            anchor.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.25f, 1.1f, 1.1f, 1),
                GAction.ScaleTo(0.167f, 1, 1, 1)
                ));

            textScore.text = "0";

            DelBackKey();
        }

        void OnEnable()
        {
            // Listeners are added on enable and removed on disable in matching pairs, so a
            // disabled window receives no draw or heart events.
            EventCenter.Listen("mini_game_draw", OnEventMermaidDraw);
            EventCenter.Listen("mini_break_heart",OnEvtBreakHeart);
        }

        void OnDisable()
        {
            Audio.StopEffect("mermaid_effect");
            EventCenter.Ignore("mini_game_draw", OnEventMermaidDraw);
            EventCenter.Ignore("mini_break_heart",OnEvtBreakHeart);
        }

        void OnEvtBreakHeart(params object[] arr)
        {
            // arr[0] is the coin index raised by MermaidCoin.ShowBreakHeart.
            int idx = (int)arr[0];
            if(heartNum == 0)
            {
                heartNum++;
                MermaidCoin coin = coins[idx];
                MermaidInk ink = Asset.LoadPrefab<MermaidInk>(transform, "ui_mini_game", "mermaid_witch_black", true);
                ink.transform.localPosition = coin.transform.localPosition;
                // Ink from the first witch flies to heart1's spot; heart1 plays 0.25 + 0.75 = 1 s
                // after the event, and the ink is removed 1 s after that.
                Vector3 des = new Vector3(-190, 150, 0);
                ink.PlayMermaidInk();
                ink.gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(0.25f),
                    GAction.Spawn(
                        GAction.MoveTo(0.75f,des)
                    ),
                    GAction.CallFunc(()=>{
                        heart1.PlayMermaidHeartBreak();
                        isHeartBreakEnd = true;
                    }),
                    GAction.DelayTime(1f),
                    GAction.RemoveSelf()
                ));
            }
            else
            {
                MermaidCoin cc = coins[idx];
                MermaidInk inkk = Asset.LoadPrefab<MermaidInk>(transform, "ui_mini_game", "mermaid_witch_black", true);
                inkk.transform.localPosition = cc.transform.localPosition;
                Vector3 dess = new Vector3(-139, 150, 0);
                // If heart1 has not started breaking yet, this ink waits 1.25 s instead of 0.25 s,
                // so heart2 breaks after heart1.
                float delay = isHeartBreakEnd?0.25f:1.25f;
                inkk.PlayMermaidInk(isHeartBreakEnd?0:1f);

                inkk.gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(delay),
                    GAction.Spawn(
                        GAction.MoveTo(0.75f,dess)
                    ),
                    GAction.CallFunc(()=>{
                        heart2.PlayMermaidHeartBreak();
                    }),
                    GAction.DelayTime(1f),
                    GAction.RemoveSelf()
                ));
            }
        }

        void OnEventMermaidDraw(params object[] arr)
        {
            // Payload order: result flag, idx, revealed slot, win amount, total points, and reveal
            // type (1 mermaid, 2 gold, 3 witch).
            int res = (int)arr[0];
            int idx = (int)arr[1];
            loc = (int)arr[2];
            int win = (int)arr[3];
            int point = (int)arr[4];
            int type = (int)arr[5];
            curScore = point;
            _coinFliped.Add(loc);
            // The game ends when the server flag is positive or the number of recorded reveals
            // reaches coinNum.
            isEnd = res > 0 || _coinFliped.Count == coinNum;
            int num;
            coin = coins[loc];
            tempEvtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(25f, 0, 101);
            switch (type)
            {
                case 2:
                    coin.PlayCoin(win);
                    // The score rolls from its previous value up to the new total in 10 steps,
                    // starting after 2 s; a witch changes no score here.
                    RollNumber(2f, textScore, curScore-win, curScore, 10);
                    num = 10;
                    ShowGoldFly(new Vector2(152, 150), num);
                    break;
                case 1:
                    coin.PlayMermaid(win);
                    RollNumber(2f, textScore, curScore-win, curScore, 10);
                    num = 15;
                    ShowGoldFly(new Vector2(152, 150), num);
                    break;
                case 3:
                    coin.PlayWitch();
                    break;
            }

            // Called on every draw but acts only once isEnd is set.
            ShowEnd();
        }

        private void ShowEnd()
        {
            if (isEnd)
            {
                evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(15, this.curScore, 101);
                // Stops every action running on this GameObject, including the endless flash loop
                // from ShowGoldFlash, before the end sequence starts.
                this.gameObject.StopAllActions();
                // End timeline: after 4 s reveal the rest, after 2 s more hide, show the big win,
                // after 4 s more optionally open the rating popup, then remove the window.
                this.gameObject.RunAction(GAction.Sequence(
                    GAction.DelayTime(4f),
                    GAction.CallFunc(FlipOthers),
                    GAction.DelayTime(2f),
                    GAction.Hide(),
                    GAction.CallFunc(BigWin),
                    GAction.DelayTime(4f),
                    GAction.CallFunc(()=>{
                        if((int)Rating.source > 0)
                        {
                            UIPopup.Load("ui_rating","rating");
                        }
                    }),
                    GAction.RemoveSelf()
                ));
            }
        }

        /// <summary>
        /// Reverses the intro: the mask fades out, the panel pops to 1.1 then shrinks to 0.2, and
        /// the GameObject is destroyed.
        /// </summary>
        private void CloseWindow()
        {
            mask.gameObject.RunAction(GAction.FadeTo(0.417f, 0));
            anchor.RunAction(GAction.Sequence(
                GAction.ScaleTo(0.25f, 1.1f, 1.1f, 1),
                GAction.ScaleTo(0.167f, 0.2f, 0.2f, 0.2f),
                GAction.CallFunc(() =>
                {
                    Destroy(this.gameObject);
                })
                ));
        }

        /// <summary>
        /// Fills unrevealed slots with a fixed pattern that uses no draw data: slots 0, 3, 4, 6, 8
        /// and 9 show a mermaid, and slots 1, 2, 5, 7, 10 and 11 show gold.
        /// </summary>
        void FlipOthers()
        {
            for (int i = 0; i < coinNum; i++)
            {
                if (CheckContains(i))
                {
                    if(i % 3 == 0 || i % 4 == 0)
                    {
                        coins[i].ShowOtherMermaid();
                    }
                    else
                    {
                        coins[i].ShowOtherGold();
                    }
                    
                }
            }
        }

        bool CheckContains(int item)
        {
            return !_coinFliped.Contains(item);
        }

        private void BigWin()
        {
            // Fires the property event saved from the last draw, then hands the final score and
            // the end event id to GameEffect.
            EventCenter.Trigger(PropertyEvents.event_add_property, tempEvtId);
            GameEffect.inst.BigWin(curScore, evtId);
        }

        private void RollNumber(float delay, Text fnt, long from, long dest, uint times)
        {
            // Splits the range into equal integer steps and forces the last value to dest, so
            // truncation never leaves the display short. Example: 0 to 1005 in 10 steps shows 100,
            // 200 … 900, then 1005, one value every 2/30 s after the delay.
            long per = (dest - from) / times;
            List<long> list = new List<long>();
            for (int i = 0; i < times - 1; i++)
            {
                from += per;
                list.Add(from);
            }
            list.Add(dest);

            // Shared by the closure: each repeat shows list[index] and then advances, so the
            // repeat count must equal the list length.
            int index = 0;
            fnt.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(delay),
                GAction.Repeat(
                    GAction.Sequence(
                        GAction.DelayTime(2 / 30f),
                        GAction.CallFunc(() =>
                        {
                            fnt.text = Utils.MoneyFormat(list[index]);
                            index++;
                        })),
                    times)
            ));
        }

        private void ShowGoldFly(Vector2 dest, int num)
        {
            // The fly's start and destination are set before it is activated, so its Start reads
            // them.
            var binfo = Asset.LoadPrefab(transform, "ui_mini_game", "mermaid_gold_fly", true);
            var anima = binfo.AddComponent<MiniGameGoldFly>();
            anima. ptFrom = coin.transform.localPosition;
            anima.desPos = new Vector2(150, 150);
            anima.goldDelayTime = 1f;
            anima.tPrarent = this.transform;
            anima.gameObject.SetActive(true);
        }

        private void ShowGoldFlash()
        {
            float delay = 0.1f;
            // Lights unrevealed coins in six waves 0.1 s apart ({0}, {1,4}, {2,5,8}, {3,6,9},
            // {7,10}, {11}), then pauses. The pause is 2, 3 or 4 s, drawn once when the loop is
            // built, so every cycle uses that same pause.
            this.gameObject.RunAction(GAction.RepeatForever(
                GAction.Sequence(
                    GAction.CallFunc(ShowFlash1),
                    GAction.DelayTime(delay),
                    GAction.CallFunc(ShowFlash2),
                    GAction.DelayTime(delay),
                    GAction.CallFunc(ShowFlash3),
                    GAction.DelayTime(delay),
                    GAction.CallFunc(ShowFlash4),
                    GAction.DelayTime(delay),
                    GAction.CallFunc(ShowFlash5),
                    GAction.DelayTime(delay),
                    GAction.CallFunc(ShowFlash6),
                    GAction.DelayTime(2 + UnityEngine.Random.Range(0, 3))
                )
            ));
        }

        private void ShowFlash1()
        {
            if (CheckContains(0))
            {
                coins[0].ShowCoinFlash();
            }
        }
        private void ShowFlash2()
        {
            if (CheckContains(1))
            {
                coins[1].ShowCoinFlash();
            }
            if (CheckContains(4))
            {
                coins[4].ShowCoinFlash();
            }
        }
        private void ShowFlash3()
        {
            if (CheckContains(2))
            {
                coins[2].ShowCoinFlash();
            }
            if (CheckContains(5))
            {
                coins[5].ShowCoinFlash();
            }
            if (CheckContains(8))
            {
                coins[8].ShowCoinFlash();
            }
        }
        private void ShowFlash4()
        {
            if (CheckContains(3))
            {
                coins[3].ShowCoinFlash();
            }
            if (CheckContains(6))
            {
                coins[6].ShowCoinFlash();
            }
            if (CheckContains(9))
            {
                coins[9].ShowCoinFlash();
            }
        }
        private void ShowFlash5()
        {
            if (CheckContains(7))
            {
                coins[7].ShowCoinFlash();
            }
            if (CheckContains(10))
            {
                coins[10].ShowCoinFlash();
            }
        }

        private void ShowFlash6()
        {
            if (CheckContains(11))
            {
                coins[11].ShowCoinFlash();
            }
        }
    }
}
