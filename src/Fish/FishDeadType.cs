namespace Fish
{
    /// <summary>
    /// Death reasons beyond FishView.Fish's bullet/timeout/terminate, passed to GameView.FishDie.
    /// </summary>
    public enum FishDeadType
    {
        /// <summary>Killed by the dragon palm (GameEffectRuLaiShenZhang).</summary>
        Dragon193 = 193,
    }
}
