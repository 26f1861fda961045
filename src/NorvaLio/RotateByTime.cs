/*
 * Spins the object at a per-axis rate in degrees per second, scaled by frame time; with
 * randomization on, Start replaces each axis rate with a random value between the matching minimum
 * and maximum.
 */
using UnityEngine;

namespace NorvaLio
{
    public class RotateByTime : MonoBehaviour
    {
        public Vector3 rotationPerSecond;

        public bool randomizeRotation;
        public Vector3 minimumValues;
        public Vector3 maximumValues;

        private void Start()
        {
            if (!randomizeRotation)
            {
                return;
            }

            for (var i = 0; i < 3; i++)
            {
                rotationPerSecond[i] = Random.Range(minimumValues[i], maximumValues[i]);
            }
        }

        private void Update()
        {
            transform.Rotate(rotationPerSecond * Time.deltaTime);
        }
    }
}
