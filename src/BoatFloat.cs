/*
 * Bobs the object and rocks it about its starting local pose each frame, recomputed from the pose
 * saved in Start so nothing drifts; sine drives height and x tilt, cosine drives z tilt.
 */
using UnityEngine;

public class BoatFloat : MonoBehaviour
{
    public float swayHeight;
    public float swaySpeed;
    public Vector2 swayRotation;

    Vector3 originPosition;
    Quaternion originRotation;

    void Start()
    {
        originPosition = transform.localPosition;
        originRotation = transform.localRotation;
    }

    void Update()
    {
        float sineWave = Mathf.Sin(Time.time * swaySpeed);
        float cosWave = Mathf.Cos(Time.time * swaySpeed);
        transform.localPosition = originPosition + Vector3.up * swayHeight * sineWave;

        transform.localRotation = originRotation * Quaternion.Euler(swayRotation.x * sineWave, 0, swayRotation.y * cosWave);
    }
}
