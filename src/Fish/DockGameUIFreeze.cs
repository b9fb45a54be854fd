namespace Fish
{
    /// <summary>
    /// Freeze skill button: asks to freeze the fish (skill_freeze) unless they are frozen.
    /// </summary>
    public class DockGameUIFreeze : DockGameUIButton
    {
        public DockGameUIFreeze() : base("btnFreeze", Position.Right, 2, true) { }

        protected override void OnClick()
        {
            if (Game.play != null && !Game.play.isSkillFrozen)
                NetSender.SkillFreeze();
        }
    }
}
