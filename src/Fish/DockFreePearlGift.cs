namespace Fish
{
    /// <summary>
    /// Newbie room button of the free pearl gift (PearlGiftBtn), shown once the free guide has
    /// unlocked its step "DockFreePearlGift".
    /// </summary>
    public class DockFreePearlGift : DockFreeGuide
    {
        public DockFreePearlGift() : base("ui_lobby", "btnPearlGift") { }
    }
}
