namespace Fish
{
    /// <summary>
    /// Fury (storm) skill button: asks for fury (storm_use) unless it is on.
    /// </summary>
    public class DockGameUIFury : DockGameUIButton
    {
        public DockGameUIFury() : base("btnFury", Position.Right, 1, true) { }

        protected override void OnClick()
        {
            if (Game.play != null && !Game.play.isSkillFury)
                NetSender.SkillFury();
        }
    }
}
