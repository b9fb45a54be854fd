namespace Fish
{
    /// <summary>
    /// Bonus-fish lottery button: opens the lottery window (LotteryWindow, ui_lottery/lottery).
    /// </summary>
    public class DockGameUILottery : DockGameUIButton
    {
        public DockGameUILottery() : base("btnLottery", Position.Left, 1, true) { }

        protected override void OnClick()
        {
            UIPopup.Load("ui_lottery", "lottery", true);
        }
    }
}
