namespace Fish
{
    /// <summary>
    /// Fury (storm) skill button: asks for fury (storm_use) unless it is on; its "on" mark shows
    /// while it is.
    /// </summary>
    public class DockGameUIFury : DockGameUIButton
    {
        public DockGameUIFury() : base("btnFury", Position.Right, 1, true)
        {
            statEvent = "set_fury_stat";
        }

        protected override void OnClick()
        {
            if (Game.play != null && !Game.play.isSkillFury)
                NetSender.SkillFury();
        }
    }
}
