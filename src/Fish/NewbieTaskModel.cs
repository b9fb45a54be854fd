namespace Fish
{
    /// <summary>
    /// Newbie task of the room. Created on first use (Handler.InitNewBieTask touches it);
    /// Game.Release drops it when the player leaves the room, so the next room starts afresh.
    /// </summary>
    public class NewbieTaskModel
    {
        static NewbieTaskModel _inst;

        public static NewbieTaskModel inst
        {
            get
            {
                if (_inst == null)
                    _inst = new NewbieTaskModel();
                return _inst;
            }
        }

        public void Release()
        {
            _inst = null;
        }
    }
}
