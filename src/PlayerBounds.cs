/*
 * Keeps the player inside a horizontal circle around this object by pushing them back each physics
 * step, ignoring height.
 */
using NorvaLio.Extensions;
using UnityEngine;

public class PlayerBounds : MonoBehaviour
{
	[SerializeField] float boundRadius;
	[SerializeField] PlayerMovement player;
	private void FixedUpdate()
	{
		Vector2 playerPosition = new(player.transform.position.x, player.transform.position.z);
		Vector2 boundPosition = new(transform.position.x, transform.position.z);

		if (Vector2.SqrMagnitude(playerPosition - boundPosition) > boundRadius * boundRadius)
		{
			// Adds the vector from the player to the nearest point on the circle: with centre
			// (0,0), radius 10 and the player at (12,0), this gives (-2,0).
			player.AddHorizontalVelocity(((playerPosition - boundPosition).normalized * boundRadius) + boundPosition - playerPosition);
		}
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.cyan;
		GizmoExtensions.DrawCircle(transform.position, boundRadius, transform.up, 32);
	}
}
