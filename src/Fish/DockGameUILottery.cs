namespace Fish
{
    /// <summary>
    /// Bonus-fish lottery button (LotteryWindow).
    /// </summary>
    public class DockGameUILottery : Dock
    {
        public DockGameUILottery() : base("ui_dock", "btnLottery", Position.Left, 1, true) { }
    }
}
