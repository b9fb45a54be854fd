/*
 * Only the listed variants exist; for example, there is no QuadInOut and no BounceOut.
 */
namespace Fish
{
    /// <summary>Easing curves for GAction.Ease.</summary>
    public enum EaseType
    {
        Linear,
        QuadIn,
        QuadOut,
        CubicIn,
        CubicOut,
        CubicInOut,
        QuartIn,
        QuartOut,
        ExpoIn,
        ExpoOut,
        BackIn,
        BackInOut,
        BounceIn,
    }
}
