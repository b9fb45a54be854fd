namespace Fish
{
    /// <summary>
    /// One fish waiting to swim in: which fish, on which path, and when (server-elapsed seconds).
    /// FishManager keeps these ordered by enterTime; GameView turns due ones into FishViews.
    /// </summary>
    public class FishWave
    {
        public int fishResId;
        public int fishId;
        public int pathId;
        public double enterTime;
        public double frozenTime;
        public bool isLastWave;

        public FishWave(int fishResId, int fishId, int pathId, double enterTime, double frozenTime, bool isLastWave)
        {
            this.fishResId = fishResId;
            this.fishId = fishId;
            this.pathId = pathId;
            this.enterTime = enterTime;
            this.frozenTime = frozenTime;
            this.isLastWave = isLastWave;
        }
    }
}
