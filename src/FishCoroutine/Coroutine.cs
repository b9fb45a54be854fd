namespace FishCoroutine
{
    /// <summary>Named by a using alias in GameEffectFish1536.cs, which uses nothing of it.</summary>
    public class Coroutine
    {
    }
}
