namespace Fish
{
    /// <summary>
    /// Events of HandlerPlayerProperty. event_add_property carries the id RegisterPropertyEvent
    /// returned and applies that pending change now (when its animation arrives).
    /// </summary>
    public static class PropertyEvents
    {
        public const string event_add_property = "event_add_property";
    }
}
