namespace Fish
{
    /// <summary>
    /// The "1兆特惠" first-charge offer window (ui_first_rechange/main, penny type 2). It buys
    /// and closes like the older first-charge window; the shop opens it on the chip page.
    /// </summary>
    public class FirstChargeCtrl : FirstCharge
    {
    }
}
