namespace Fish
{
    /// <summary>
    /// The fishing table of the single-player guide (Game.isSingleMode): the same view, reached
    /// through its own singleton by the effects that run in single mode.
    /// </summary>
    public class GameViewSingleMode : GameView
    {
        public static new GameViewSingleMode inst;

        protected override void Awake()
        {
            base.Awake();
            inst = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (inst == this)
                inst = null;
        }
    }
}
