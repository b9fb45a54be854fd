/*
 * Relief-fund dock button, shown while the player is bankrupt with a nonzero bankruptcy type. It
 * hides once the player's own gold rises above zero or the player collects the fund.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 救济金
    /// </summary>
    public class DockBenefit : Dock
    {
        public DockBenefit() : base("ui_lobby", "benefit_lobby", Position.BottomBig, 8, false) { }

        void Start()
        {
            //显示救济金入口
            if (Benefit.isBankrupt && Benefit.bankRuptType != 0)
            {
                Show();
            }
        }

        /// <summary>
        /// These events can show or hide the button while it is enabled; Start only checks once.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Listen("show_alms", OnEvtShowBenefit);
            EventCenter.Listen("gold_info_change", OnEvtGoldChange);
            EventCenter.Listen("get_alms_success", OnEvtGetBenefitSuccess);
        }

        void OnDisable()
        {
            EventCenter.Ignore("show_alms", OnEvtShowBenefit);
            EventCenter.Ignore("gold_info_change", OnEvtGoldChange);
            EventCenter.Ignore("get_alms_success", OnEvtGetBenefitSuccess);
        }

        private void OnEvtShowBenefit(params object[] arr)
        {
            if (Benefit.isBankrupt && Benefit.bankRuptType != 0)
            {
                Show();
            }
        }

        void OnEvtGoldChange(params object[] arr)
        {
            // arr[0] is compared as a long through its string form, so gold changes of other
            // players are ignored.
            if ((long.Parse(arr[0].ToString()) == Me.userId) && Benefit.isBankrupt && HandlerPlayerProperty.inst.gold > 0)
            {
                Hide();
            }
        }

        void OnEvtGetBenefitSuccess(params object[] arr)
        {
            if ((long.Parse(arr[0].ToString()) == Me.userId))
            {
                Hide();
            }
        }
    }
}
