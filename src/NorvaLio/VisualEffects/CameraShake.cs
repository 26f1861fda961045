/*
 * Shakes the camera it sits on by offsetting its local position at random each frame around the
 * position recorded in Awake. One instance is kept in a static field and later ones destroy their
 * component, so the static Shake and SpacialShake calls reach the first camera. A request only
 * raises the remaining duration, never shortens it, and the offset size falls with the square of
 * what remains.
 */
using UnityEngine;

namespace NorvaLio.VisualEffects
{
    [RequireComponent(typeof(Camera))]
    public class CameraShake : MonoBehaviour
    {
        [Header("General Settings")]
        public float maxShakeDuration = 0.25f;
        public float shakeStrength = 25f;

        [Header("Spacial Settings")]
        public float minDistance;
        public float maxDistance;
        public Transform distanceFrom;

        private static CameraShake _instance;

        private Vector3 localPosition;
        private float remainingShakeDuration;

        private void Awake()
        {
            if (!_instance)
            {
                _instance = this;
            }
            else
            {
                Destroy(this);
            }

            localPosition = transform.localPosition;
        }

        private void Update()
        {
            if (remainingShakeDuration > 0)
            {
                var x = 0f;
                var y = 0f;

                // With 0.5 s left and strength 25, the offset reaches up to 0.25 × 25 = 6.25 units
                // on x and y.
                var shakeForce = remainingShakeDuration * remainingShakeDuration;
                x = Random.Range(-shakeForce, shakeForce);
                y = Random.Range(-shakeForce, shakeForce);

                transform.localPosition = localPosition + new Vector3(x, y, 0) * shakeStrength;

                remainingShakeDuration -= Time.deltaTime;
            }
            else
            {
                transform.localPosition = localPosition;
            }
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(distanceFrom.position, minDistance);
            Gizmos.DrawWireSphere(distanceFrom.position, maxDistance);
        }

        public static void Shake(float amount)
        {
            if (amount > _instance.remainingShakeDuration)
            {
                _instance.remainingShakeDuration = amount;
            }
        }

        public static void SpacialShake(float amount, Vector3 pos)
        {
            var distance = Vector3.Distance(_instance.distanceFrom.position, pos);
            // Full amount at or inside minDistance, zero at or beyond maxDistance, falling off
            // quadratically between; halfway between the radii gives 0.25 of the amount.
            Shake(Mathf.Lerp(0, amount, Mathf.Pow(1 - Mathf.InverseLerp(_instance.minDistance, _instance.maxDistance, distance), 2f)));
        }
    }
}
