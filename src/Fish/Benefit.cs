using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// Bankruptcy relief. isBankrupt is set by the bankrupt message; bankRuptType is 1 while a
    /// relief is counting down for the player and 0 when none is due (collected, used up, or gold
    /// came back). "show_alms" asks the relief entries to show.
    /// </summary>
    public class Benefit
    {
        public static Benefit inst = new Benefit();

        public static bool isBankrupt;
        public static int bankRuptType { get; private set; }

        public void HandleBenefitCountDownMsg(MsgBenefitsCountDown msg)
        {
            if (msg.userId != Me.userId)
                return;
            bankRuptType = 1;
            EventCenter.Trigger("show_alms", msg.cdLeftTime, msg.gainChips, msg.leftTimes);
        }

        public void HandleBenefitGetMsg(MsgBenefitsGet msg)
        {
            if (msg.reason != 0)
            {
                if (msg.userId == Me.userId)
                    MessageTip.Inst.Show(Config.Str("string_lingqushibai"));
                return;
            }
            if (msg.userId == Me.userId)
            {
                isBankrupt = false;
                bankRuptType = 0;
                HandlerPlayerProperty.inst.AddGold(msg.chip);
                GameReward.Inst.ShowReward(new List<MsgGiftItem> { new MsgGiftItem(101, msg.chip) });
            }
            EventCenter.Trigger("get_alms_success", msg.userId, msg.chip);
        }

        public void HandleBenefitTimesLeftMsg(MsgBenefitsLeftTime msg)
        {
            if (msg.left <= 0)
                bankRuptType = 0;
        }

        public void HandleBenefitUseUpMsg(MsgBenefitsUseUp msg)
        {
            bankRuptType = 0;
        }

        /// <summary>The relief of yesterday that the server sends on the next login.</summary>
        public void HandleBenefitYestodayMsg(MsgBenefitsYesterday msg)
        {
            if (msg.userId == Me.userId && msg.chip > 0)
            {
                GameReward.Inst.ShowReward(new List<MsgGiftItem> { new MsgGiftItem(101, msg.chip) });
            }
        }

        /// <summary>The player has gold again: no relief is due any more.</summary>
        public void SetGoldInfoChange()
        {
            bankRuptType = 0;
        }
    }
}
