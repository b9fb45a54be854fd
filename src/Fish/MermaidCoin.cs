/*
 * One pickable coin in the mermaid mini game. A tap sends a draw request for its idx, and
 * MermaidGame later calls one of the reveal methods to play the matching Animator state and show
 * the win. A witch reveal raises a heart-break event at most once per coin.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
    public class MermaidCoin : MonoBehaviour
    {
        public string loc;
        public Animator ani;
        public int idx;
        private MermaidInk ink;
        public Text textReward;
        bool isBreak = false;

        public void OnBtnCoin()
        {
            // No animation starts here; reveals come from MermaidGame's draw handler calling this
            // coin.
            NetSender.MermaidDraw(idx.ToString(),MiniGame.Inst.cardId);
        }

        public void ShowCoinFlash()
        {
            ani.Play("mermaid_coin_standby",0,0);
        }

        public void PlayMermaid(int win)
        {
            Audio.PlayEffect("mermaid");
            textReward.text = "+" + Utils.MoneyFormat(win);
            ani.Play("mermaid_coin_animate_mermaid",0,0);
        }

        public void PlayCoin(int win)
        {
            Audio.PlayEffect("mermaid_coin");
            textReward.text =  "+" + Utils.MoneyFormat(win);
            ani.Play("mermaid_coin_animate_gold",0,0);
        }

        public void PlayWitch()
        {
            Audio.PlayEffect("mermaid_witch");
            ani.Play("mermaid_coin_animate_witch",0,0);
            float delay = 1.15f;
            // Fires the heart-break event 1.15 s into the witch animation.
            Invoke("ShowBreakHeart", delay);
        }

        public void ShowOtherGold()
        {
            ani.Play("mermaid_coin_other_gold",0,0);
        }

        public void ShowOtherMermaid()
        {
            ani.Play("mermaid_coin_other_mermaid",0,0);
        }
        public void ShowBreakHeart()
        {
            if (!isBreak)
            {
                isBreak = true;
                // MermaidGame uses idx as an index into its coins array, so it must match this
                // coin's slot there.
                EventCenter.Trigger("mini_break_heart",idx);
            }
        }
    }
}
