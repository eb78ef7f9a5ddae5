/*
 * Sets the player's isHiding flag while the assigned player collider is inside this trigger and
 * clears it on exit; other colliders are ignored.
 */
using UnityEngine;

public class HideCheck : MonoBehaviour
{
    public Collider playerCollider;
    public PlayerMovement player;

  private void OnTriggerEnter(Collider other)
    {
        if(other == playerCollider)
        {
            player.isHiding = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other == playerCollider)
        {
            player.isHiding = false;
        }
    }
}
