namespace Fish
{
    /// <summary>
    /// Lock skill button: asks for the lock (focus_use) unless it is on; while it is on a
    /// touch on a fish picks the target (GameView), and its "on" mark shows.
    /// </summary>
    public class DockGameUILock : DockGameUIButton
    {
        public DockGameUILock() : base("btnLock", Position.Right, 0, true)
        {
            statEvent = "set_lock_stat";
        }

        protected override void OnClick()
        {
            if (Game.play != null && !Game.play.isSkillLock)
                NetSender.SkillLock();
        }
    }
}
