namespace Fish
{
    /// <summary>A message box button handler.</summary>
    public delegate void MessageCallback();
}
