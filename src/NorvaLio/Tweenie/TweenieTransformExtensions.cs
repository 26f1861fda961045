/*
 * Tweens a Transform's world position, local rotation or local scale toward a target: each Tween
 * method starts the matching coroutine on the given MonoBehaviour, which every frame turns elapsed
 * time into progress, shapes it with Tweenie.Evaluate and the curve, interpolates from the
 * starting value and finally snaps to the target.
 */
using System.Collections;
using UnityEngine;

namespace NorvaLio.Tweenie
{
    public static class TweenieTransformExtensions
    {
        public static void TweenPosition(this Transform transform, Vector3 targetPosition, TweenieCurve curve, float duration, MonoBehaviour callingBehaviour)
        {
            // The coroutine belongs to callingBehaviour, so the tween stops if that behaviour is
            // destroyed or its GameObject deactivated.
            callingBehaviour.StartCoroutine(TranslateTransform(transform, targetPosition, curve, duration));
        }

        public static void TweenRotation(this Transform transform, Quaternion targetRotation, TweenieCurve curve, float duration, MonoBehaviour callingBehaviour)
        {
            callingBehaviour.StartCoroutine(RotateTransform(transform, targetRotation, curve, duration));
        }

        public static void TweenScale(this Transform transform, Vector3 targetScale, TweenieCurve curve, float duration, MonoBehaviour callingBehaviour)
        {
            callingBehaviour.StartCoroutine(ScaleTransform(transform, targetScale, curve, duration));
        }

        public static IEnumerator RotateTransform(Transform transform, Quaternion targetRotation, TweenieCurve curve, float duration)
        {
            // Time.time follows the time scale, so tweens pause while it is zero.
            var startTime = Time.time;
            float progress = 0;
            var startRotation = transform.localRotation;


            while (progress < 1)
            {
                // With a duration of 2, half a second in gives progress 0.25; the last frame can
                // pass 1, which then ends the loop.
                progress = (Time.time - startTime) / duration;

                transform.localRotation = Quaternion.Slerp(startRotation, targetRotation, Tweenie.Evaluate(progress, curve));

                yield return null;
            }

            transform.localRotation = targetRotation;
        }

        public static IEnumerator TranslateTransform(Transform transform, Vector3 targetPosition, TweenieCurve curve, float duration)
        {
            var startTime = Time.time;
            float progress = 0;
            var startPosition = transform.position;

            while (progress < 1)
            {
                progress = (Time.time - startTime) / duration;

                // Vector3.Lerp clamps its factor to 0..1, so curve values outside that range are
                // held at the ends.
                transform.position = Vector3.Lerp(startPosition, targetPosition, Tweenie.Evaluate(progress, curve));

                yield return null;
            }

            // This lands exactly on the target, whatever factor the last frame used.
            transform.position = targetPosition;
        }

        public static IEnumerator ScaleTransform(Transform transform, Vector3 targetScale, TweenieCurve curve, float duration)
        {
            var startTime = Time.time;
            float progress = 0;
            var startScale = transform.localScale;


            while (progress < 1)
            {
                progress = (Time.time - startTime) / duration;

                transform.localScale = Vector3.Lerp(startScale, targetScale, Tweenie.Evaluate(progress, curve));

                yield return null;
            }

            transform.localScale = targetScale;
        }
    }
}
