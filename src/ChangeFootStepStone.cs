/*
 * Inside this trigger the player's footsteps use the stone clip and isHiding is true; exiting
 * restores the grass clip and clears isHiding.
 */
using UnityEngine;

public class ChangeFootStepStone : MonoBehaviour
{
	public AudioClip footstepGrass;
    public AudioClip footstepStone;

    public PlayerMovement player;
    public Collider playerCollider;
   

    void OnTriggerEnter(Collider other)
    {
       
		if(other == playerCollider ){
			player.steps.clip = footstepStone;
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
