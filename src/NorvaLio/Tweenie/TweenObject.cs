/*
 * Asset choosing an easing curve for tweens: Evaluate uses one of the premade Tweenie curves
 * unless the custom flag is on, in which case it samples the authored AnimationCurve with t
 * clamped to 0..1.
 */
using UnityEngine;

namespace NorvaLio.Tweenie
{
    [CreateAssetMenu(menuName = "DrarotixTools/Tweenie/TweenObject", fileName = "New TweenObject")]
    public class TweenObject : ScriptableObject
    {
        [Header("Premade Curves")] public TweenieCurve curveType;

        [Header("Custom Curve")] public bool enable;
        public AnimationCurve curve;
    
        public float Evaluate(float t)
        {
            if (!enable)
            {
                return Tweenie.Evaluate(t, curveType);
            }
        
            return EvaluateCustomCurve(t);
        }

        private float EvaluateCustomCurve(float t)
        {
            t = Mathf.Clamp01(t);
            return curve.Evaluate(t);
        }
    }
}
