namespace Fish
{
    /// <summary>
    /// Auto fire (a month-card privilege): while on, GameView keeps shooting at the last aimed
    /// point without a touch. The state is Game.play.isSkillAuto, so it ends with the table.
    /// </summary>
    public class AutoFire
    {
        public static AutoFire inst = new AutoFire();

        public void StartAutoFire()
        {
            if (Game.play != null)
                Game.play.isSkillAuto = true;
        }

        /// <summary>
        /// showTip: tell the player that auto fire has ended.
        /// </summary>
        public void StopAutoFire(bool showTip)
        {
            bool wasOn = Game.play != null && Game.play.isSkillAuto;
            if (Game.play != null)
                Game.play.isSkillAuto = false;
            if (showTip && wasOn && AutoFireTipView.inst != null)
                AutoFireTipView.inst.Show();
        }
    }
}
