namespace Fish
{
    /// <summary>
    /// Shop button of the game scene.
    /// </summary>
    public class DockGameUIShop : Dock
    {
        public DockGameUIShop() : base("ui_dock", "btnShop", Position.Bottom, 0, true) { }
    }
}
