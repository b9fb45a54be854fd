namespace Fish
{
    /// <summary>
    /// Hunt-the-shark (CNY) button, shown while the "gan_nian_shou" activity is open.
    /// </summary>
    public class DockHuntShark : DockActivity
    {
        public DockHuntShark() : base("btnHuntShark", "gan_nian_shou") { }
    }
}
