namespace Fish
{
    /// <summary>
    /// Lucky strike (2nd-anniversary lottery) button, shown while the "second_anniversary_lottery" activity is open.
    /// </summary>
    public class DockLuckyStrike : DockActivity
    {
        public DockLuckyStrike() : base("btnLuckyStrike", "second_anniversary_lottery") { }
    }
}
