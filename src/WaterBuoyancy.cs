/*
 * Pushes the player up while it stays in the water trigger, with lift growing as its y falls below
 * 0.5 and damped by its vertical velocity; positive lift also allows jumping.
 */
using UnityEngine;

public class WaterBuoyancy : MonoBehaviour
{
    public float density = 2f;
    public float bounceDamp;

    private void OnTriggerStay(Collider other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }

        var playerPos = other.transform.position;
        // y = 0 gives lift 1, y = 0.25 gives 0.5, and 0.5 or above gives none.
        var lift = 1 - playerPos.y / 0.5f;
        var playerMovement = other.GetComponent<PlayerMovement>();

        if (lift <= 0)
        {
            return;
        }

        var bounceAmount =
            (lift - playerMovement.VerticalVelocity * bounceDamp) * -Physics.gravity.y * density;

        playerMovement.AddVerticalVelocity(bounceAmount * Time.deltaTime);
        playerMovement.EnableJumping();
    }
}
