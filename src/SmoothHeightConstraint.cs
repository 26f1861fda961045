/*
 * Trails the target at the vertical offset captured in Start, easing the whole position with
 * SmoothDamp each physics step.
 */
using UnityEngine;

public class SmoothHeightConstraint : MonoBehaviour
{
	public float smoothTime = .5f;
	public float springiness = 3f;
	private Vector3 heightVelocity;
	public Transform heightTarget;
	private float heightDifference;
	private void Start()
	{
		heightDifference = transform.position.y - heightTarget.transform.position.y;
	}

	private void FixedUpdate()
	{
		// The step passed is smoothDeltaTime times springiness, so higher springiness converges
		// faster.
		transform.position = Vector3.SmoothDamp(transform.position,
			heightTarget.position + (Vector3.up * heightDifference),
			ref heightVelocity,
			smoothTime,
			100000f,
			Time.smoothDeltaTime * springiness);
	}
}
