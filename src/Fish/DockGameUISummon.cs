namespace Fish
{
    /// <summary>
    /// Summon skill button: asks for a summoned fish group (magicLamp).
    /// </summary>
    public class DockGameUISummon : DockGameUIButton
    {
        public DockGameUISummon() : base("btnSummon", Position.Right, 3, true) { }

        protected override void OnClick()
        {
            if (Game.playing)
                NetSender.SkillSummon();
        }
    }
}
