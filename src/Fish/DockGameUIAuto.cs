namespace Fish
{
    /// <summary>
    /// Auto fire button (AutoFire); only at regular tables. Auto fire is a month-card privilege
    /// that lasts until Me.auto_fire_end_ts (seconds): a press turns it on or off while the
    /// privilege lasts, and it stops by itself when the privilege ends.
    /// </summary>
    public class DockGameUIAuto : DockGameUIButton
    {
        public DockGameUIAuto() : base("btnAuto", Position.Right, 4, true) { }

        static bool HasPrivilege()
        {
            return Me.auto_fire_end_ts > Utils.GetServerNowTime() / 1000;
        }

        protected override void OnClick()
        {
            if (Game.play == null)
                return;
            if (Game.play.isSkillAuto)
                AutoFire.inst.StopAutoFire(false);
            else if (HasPrivilege())
                AutoFire.inst.StartAutoFire();
            else if (AutoFireTipView.inst != null)
                AutoFireTipView.inst.Show();
        }

        void Update()
        {
            if (Game.play != null && Game.play.isSkillAuto && !HasPrivilege())
                AutoFire.inst.StopAutoFire(true);
        }
    }
}
