/*
 * Spins the transform at rotation degrees per second in world space, or with sine set, swings it
 * by rotation times sin(time) about its starting angles.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	public Vector3 rotation;
	public bool sine;
	private Vector3 baseRot;
	private void Awake()
	{
		baseRot = transform.rotation.eulerAngles;
	}

	private void Update()
	{
		if (sine)
		{
			transform.rotation = Quaternion.Euler(baseRot + (rotation * Mathf.Sin(Time.time)));
			return;
		}

		transform.Rotate(rotation * Time.deltaTime, Space.World);
	}
}
