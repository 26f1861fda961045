/*
 * Spreads copies of a ray evenly across an angle around the world Z axis, returning null for zero
 * rays and the ray alone for one.
 */
using UnityEngine;

public class RaycastFan : MonoBehaviour
{
	public static Ray[] ConstructFan(Ray baseRay, float angle, int count)
	{
		if (count == 0)
		{
			return null;
		}

		if (count == 1)
		{
			return new Ray[1] { baseRay };
		}

		Ray[] fan = new Ray[count];

		// An angle of 90 with count 3 gives -45, 0 and 45 degrees.
		float stepAngle = angle / (count - 1);
		float firstAngle = -angle / 2;

		for (int i = 0; i < count; i++)
		{
			Quaternion step = Quaternion.Euler(0f, 0f, firstAngle + (i * stepAngle));
			fan[i] = new Ray(baseRay.origin, (step * baseRay.direction));
		}

		return fan;
	}
}
