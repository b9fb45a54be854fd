namespace Fish
{
    /// <summary>What a hatching egg costs: chips, or the other currency.</summary>
    public enum HatchCostType
    {
        chip,
        currency,
    }
}
