namespace Fish
{
    /// <summary>
    /// Magic-box button (MagicBoxButton), shown while the "magicbox" activity is open.
    /// </summary>
    public class DockMagicBox : DockActivity
    {
        public DockMagicBox() : base("btnMagicBox", "magicbox") { }
    }
}
