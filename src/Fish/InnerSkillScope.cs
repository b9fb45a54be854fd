namespace Fish
{
    /// <summary>
    /// Which inner skill killed a fish: the first value of the "inner_skill_explode_fish" event.
    /// </summary>
    public enum InnerSkillScope
    {
        /// <summary>The dragon palm (GameEffectRuLaiShenZhang).</summary>
        Dragon193 = 193,
    }
}
