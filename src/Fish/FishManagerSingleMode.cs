using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// The fish of the single-player guide table (Game.InitSingleMode), which has no server
    /// table: each guide mission's fish come from its own track, "guide_" and the mission id (a
    /// group track of the config bundle, its waves in the order of their enter times).
    /// </summary>
    public class FishManagerSingleMode
    {
        private readonly List<FishWave> fishes = new List<FishWave>();
        private int nextFishId = 1;

        /// <summary>Fish waiting to enter.</summary>
        public int Count
        {
            get { return fishes.Count; }
        }

        /// <summary>
        /// The mission's fish, entering from enterTime (table seconds) on, take the place of those
        /// still waiting; none for a mission without a track.
        /// </summary>
        public void Cache(int missionId, double enterTime)
        {
            fishes.Clear();
            List<Track.Wave> waves = Track.GetWaves("guide_" + missionId);
            if (waves == null)
                return;
            for (int i = 0; i < waves.Count; i++)
            {
                Track.Wave wave = waves[i];
                fishes.Add(new FishWave(Utils.GetFishResId(wave.fishResId), nextFishId++, wave.pathId, enterTime + wave.enterTime, 0, i == waves.Count - 1));
            }
        }

        /// <summary>The next fish due at the table time elapse, or null.</summary>
        public FishWave Fetch(double elapse)
        {
            if (fishes.Count == 0 || fishes[0].enterTime > elapse)
                return null;
            FishWave fish = fishes[0];
            fishes.RemoveAt(0);
            return fish;
        }
    }
}
