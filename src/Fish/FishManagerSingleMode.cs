namespace Fish
{
    /// <summary>
    /// The fish of the single-player guide table (Game.InitSingleMode), which has no server
    /// table and so no groups to cache yet.
    /// </summary>
    public class FishManagerSingleMode
    {
    }
}
