/*
 * Same zone logic with a wood clip: entering swaps player.steps to wood and sets isHiding, and
 * exiting returns to grass and clears it.
 */
using UnityEngine;

public class ChangeFootstep : MonoBehaviour
{
	public AudioClip footstepGrass;
    public AudioClip footstepWood;

    public PlayerMovement player;
    public Collider playerCollider;
   

    void OnTriggerEnter(Collider other)
    {
       
		if(other == playerCollider ){
			player.steps.clip = footstepWood;
            player.isHiding = true;
		}
    }
     void OnTriggerExit(Collider other)
    {
		if(other == playerCollider ){
			player.steps.clip = footstepGrass;
            player.isHiding = false;
		}
    }
}
