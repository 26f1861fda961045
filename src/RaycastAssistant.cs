/*
 * Casts the same ray from several origins and combines the results as any hit, or as the mean,
 * shortest or longest hit distance.
 */
using UnityEngine;

public static class RaycastAssistant
{
	/// <summary>
	/// Rays start this far behind each origin so that surfaces touching the origin still register;
	/// distances subtract it again, so a hit 1.05 along the ray reports 1.
	/// </summary>
	private const float RAYCAST_INSET = .05f;

	public static bool Any(Transform[] origins, Vector3 direction, float maxDistance, LayerMask mask, float inset = RAYCAST_INSET)
	{
		foreach (var origin in origins)
		{
			// The range is extended by the inset so each ray still reaches maxDistance past its
			// origin.
			if (Physics.Raycast(origin.position - direction.normalized * inset, direction.normalized, maxDistance + inset, mask))
			{
				return true;
			}
		}

		return false;
	}

	public static float MeanDistance(Transform[] origins, Vector3 direction, float maxDistance, LayerMask mask, float inset = RAYCAST_INSET)
	{
		float meanDistance = 0f;
		int hits = 0;

		foreach (var origin in origins)
		{
			if (Physics.Raycast(origin.position - direction.normalized * inset, direction.normalized, out var hit, maxDistance + inset, mask))
			{
				meanDistance += hit.distance - inset;
				hits++;
			}
		}

		// With no hits this returns 0, the same value as a hit at distance zero.
		if (hits == 0)
		{
			return meanDistance;
		}

		return meanDistance / hits;
	}

	public static float ShortestDistance(Transform[] origins, Vector3 direction, float maxDistance, LayerMask mask, float inset = RAYCAST_INSET)
	{
		float shortestDistance = float.MaxValue;
		foreach (var origin in origins)
		{
			if (Physics.Raycast(origin.position - direction.normalized * inset, direction.normalized, out var hit, maxDistance + inset, mask))
			{
				shortestDistance = hit.distance < shortestDistance ? hit.distance : shortestDistance;
			}
		}

		// With no hits the result stays at about float.MaxValue.
		return shortestDistance - inset;
	}

	public static float LongestDistance(Transform[] origins, Vector3 direction, float maxDistance, LayerMask mask, float inset = RAYCAST_INSET)
	{
		float longestDistance = 0f;
		foreach (var origin in origins)
		{
			if (Physics.Raycast(origin.position - direction.normalized * inset, direction.normalized, out var hit, maxDistance + inset, mask))
			{
				longestDistance = hit.distance > longestDistance ? hit.distance : longestDistance;
			}
		}

		// With no hits this returns minus the inset, -0.05 by default.
		return longestDistance - inset;
	}
}
