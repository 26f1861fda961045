/*
 * Easing functions mapping progress t to an eased value, with Evaluate dispatching on a curve enum
 * and returning 0 for any value it has no case for. Each function clamps t to 0..1 itself or
 * through the functions it calls, so inputs outside that range give the value at the nearest end.
 * Ease-outs are mirrored ease-ins, 1 - f(1 - t), except the sinusoidal pair, where the ease-in is
 * built from the ease-out.
 */
using UnityEngine;

namespace NorvaLio.Tweenie
{
    public static class Tweenie
    {
        public static float Evaluate(float t, TweenieCurve curveType)
        {
            switch (curveType)
            {
                case TweenieCurve.Linear:
                    return Linear(t);
                case TweenieCurve.ReverseLinear:
                    return ReverseLinear(t);
                case TweenieCurve.EaseInSinusoidal:
                    return EaseInSinusoidal(t);
                case TweenieCurve.EaseInQuadratic:
                    return EaseInQuadratic(t);
                case TweenieCurve.EaseInCubic:
                    return EaseInCubic(t);
                case TweenieCurve.EaseInQuartic:
                    return EaseInQuartic(t);
                case TweenieCurve.EaseInQuintic:
                    return EaseInQuintic(t);
                case TweenieCurve.EaseOutSinusoidal:
                    return EaseOutSinusoidal(t);
                case TweenieCurve.EaseOutQuadratic:
                    return EaseOutQuadratic(t);
                case TweenieCurve.EaseOutCubic:
                    return EaseOutCubic(t);
                case TweenieCurve.EaseOutQuartic:
                    return EaseOutQuartic(t);
                case TweenieCurve.EaseOutQuintic:
                    return EaseOutQuintic(t);
                case TweenieCurve.EaseInOutSinusoidal:
                    return EaseInOutSinusoidal(t);
                case TweenieCurve.EaseInOutQuadratic:
                    return EaseInOutQuadratic(t);
                case TweenieCurve.EaseInOutCubic:
                    return EaseInOutCubic(t);
                case TweenieCurve.EaseInOutQuartic:
                    return EaseInOutQuartic(t);
                case TweenieCurve.EaseInOutQuintic:
                    return EaseInOutQuintic(t);
            }

            return 0;
        }

        public static float Linear(float t)
        {
            t = Mathf.Clamp01(t);
            return t;
        }
    
        public static float ReverseLinear(float t)
        {
            t = Mathf.Clamp01(t);
            return 1 - t;
        }
    
        public static float EaseInSinusoidal(float t)
        {
            // Mirror of the sine ease-out: t = 0.5 gives 1 - sin(π/4) ≈ 0.293.
            return 1 - EaseOutSinusoidal(1 - t);
        }

        public static float EaseInQuadratic(float t)
        {
            t = Mathf.Clamp01(t);
            return t * t;
        }

        public static float EaseInCubic(float t)
        {
            t = Mathf.Clamp01(t);
            return t * t * t;
        }

        public static float EaseInQuartic(float t)
        {
            t = Mathf.Clamp01(t);
            return t * t * t * t;
        }

        public static float EaseInQuintic(float t)
        {
            t = Mathf.Clamp01(t);
            return t * t * t * t * t;
        }

        public static float EaseOutSinusoidal(float t)
        {
            t = Mathf.Clamp01(t);
            // Quarter sine wave: 0 at t = 0, 1 at t = 1, rising fastest at the start.
            return Mathf.Sin(t * Mathf.PI / 2);
        }

        public static float EaseOutQuadratic(float t)
        {
            // Mirrored quadratic: t = 0.25 gives 1 - 0.75² = 0.4375.
            return 1 - EaseInQuadratic(1 - t);
        }

        public static float EaseOutCubic(float t)
        {
            return 1 - EaseInCubic(1 - t);
        }

        public static float EaseOutQuartic(float t)
        {
            return 1 - EaseInQuartic(1 - t);
        }

        public static float EaseOutQuintic(float t)
        {
            return 1 - EaseInQuintic(1 - t);
        }

        public static float EaseInOutSinusoidal(float t)
        {
            t = Mathf.Clamp01(t);
            // cos((1 + t)π) runs from -1 at t = 0 to 1 at t = 1, so the result goes from 0 to 1,
            // passing 0.5 at t = 0.5 where it is steepest.
            return 0.5f + Mathf.Cos((1 + t) * Mathf.PI) / 2;
        }

        public static float EaseInOutQuadratic(float t)
        {
            // Blends ease-in toward ease-out by t itself, so the start follows the slow ease-in
            // and the end the ease-out: t = 0.25 gives lerp(0.0625, 0.4375, 0.25) = 0.15625, and t
            // = 0.5 gives 0.5.
            return Mathf.Lerp(EaseInQuadratic(t), EaseOutQuadratic(t), t);
        }

        public static float EaseInOutCubic(float t)
        {
            // Same blend with cubics: t = 0.5 gives lerp(0.125, 0.875, 0.5) = 0.5.
            return Mathf.Lerp(EaseInCubic(t), EaseOutCubic(t), t);
        }

        public static float EaseInOutQuartic(float t)
        {
            return Mathf.Lerp(EaseInQuartic(t), EaseOutQuartic(t), t);
        }

        public static float EaseInOutQuintic(float t)
        {
            return Mathf.Lerp(EaseInQuintic(t), EaseOutQuintic(t), t);
        }
    }
}
