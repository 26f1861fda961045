using UnityEngine;

public class SmoothRotationConstraint : MonoBehaviour
{
	public float smoothTime = .5f;
	public float springiness = 3f;
	public Transform target;
	float angularVelocity = 0f;

	void Update()
	{
		var angle = Quaternion.Angle(transform.rotation, target.transform.rotation);
		if (angle > 0)
		{
			// Damps the remaining angle toward zero; 10° dropping to 8° gives t = 0.2, so Slerp
			// covers a fifth of the gap.
			var newAngle = Mathf.SmoothDampAngle(angle, 0f, ref angularVelocity, smoothTime, 10000f, Time.smoothDeltaTime * springiness);

			// Convert from angle delta to [0,1] interpolation value
			var t = 1.0f - (newAngle / angle);

			// Interpolate object rotation from A -> B (preserving desired angular speed)
			transform.rotation = Quaternion.Slerp(transform.rotation, target.transform.rotation, t);
		}
	}
}
