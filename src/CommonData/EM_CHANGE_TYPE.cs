namespace CommonData
{
    /// <summary>
    /// Kinds of property change passed to HandlerPlayerProperty.RegisterPropertyEvent: a game
    /// effect's award is gold (item 101).
    /// </summary>
    public static class EM_CHANGE_TYPE
    {
        public const int AWARD_GAME_EFFECT_EVENT = 101;
    }
}
