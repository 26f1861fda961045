/*
 * Lists seventeen easing curves: linear, reversed linear, then sinusoidal to quintic shapes in
 * ease-in, ease-out and ease-in-out forms.
 */
namespace NorvaLio.Tweenie
{
    public enum TweenieCurve
    {
        /// <summary>
        /// Values are implicit, so reordering members changes their numbers.
        /// </summary>
        Linear,
        ReverseLinear,
        // https://easings.net/#easeInSine
        EaseInSinusoidal,
        EaseInQuadratic,
        EaseInCubic,
        EaseInQuartic,
        EaseInQuintic,
        EaseOutSinusoidal,
        EaseOutQuadratic,
        EaseOutCubic,
        EaseOutQuartic,
        EaseOutQuintic,
        EaseInOutSinusoidal,
        EaseInOutQuadratic,
        EaseInOutCubic,
        EaseInOutQuartic,
        EaseInOutQuintic
    }

}
