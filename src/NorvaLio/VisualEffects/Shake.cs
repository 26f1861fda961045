/*
 * Fires a one-off camera shake when the object starts, either at full strength or attenuated by
 * distance from the camera shake's reference point; strength is passed as the shake duration.
 */
using UnityEngine;

namespace NorvaLio.VisualEffects
{
    public class Shake : MonoBehaviour
    {
        public bool spacialAttenuation;

        [Range(0, 1)]
        public float strength;
    
        private void Start()
        {
            if (spacialAttenuation)
            {
                CameraShake.SpacialShake(strength, transform.position);
            }
            else
            {
                CameraShake.Shake(strength);
            }
        }
    }
}
