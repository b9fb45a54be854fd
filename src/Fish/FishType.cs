namespace Fish
{
    /// <summary>
    /// Fish type data of the config bundle, reread by Asset.ReloadConfig. No src file reads fish
    /// types (fish data comes through Config.GetFish), so there is nothing cached to drop yet.
    /// </summary>
    public static class FishType
    {
        public static void Reload()
        {
        }
    }
}
