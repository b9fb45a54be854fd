namespace Fish
{
    /// <summary>
    /// GameEffectGoldFlyFake without the number at the fish.
    /// </summary>
    public class GameEffectGoldFlyFakeNoNumber : GameEffectGoldFlyFake
    {
        public override void Init()
        {
            Fly();
        }
    }
}
