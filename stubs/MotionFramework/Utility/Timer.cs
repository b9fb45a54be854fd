// Stand-in for MotionFramework (an outside library): Timer, a one-shot timer advanced by the
// caller's Update(deltaTime).
namespace MotionFramework.Utility
{
    public sealed class Timer
    {
        readonly float delay;
        float elapsed;
        bool over;

        Timer(float delay)
        {
            this.delay = delay;
        }

        /// <summary>A timer whose Update returns true once, on the call where the delay has passed.</summary>
        public static Timer CreateOnceTimer(float delay)
        {
            return new Timer(delay);
        }

        /// <summary>Adds deltaTime; true once when the delay is reached, false before and after.</summary>
        public bool Update(float deltaTime)
        {
            if (over)
                return false;
            elapsed += deltaTime;
            if (elapsed < delay)
                return false;
            over = true;
            return true;
        }

        /// <summary>Starts the countdown over, so the timer can fire again.</summary>
        public void Reset()
        {
            elapsed = 0f;
            over = false;
        }
    }
}
