/*
 * Plays the IdleToRun animation when the player enters, unless they are both hiding and crouching.
 */
using UnityEngine;

public class EnteredTerritory : MonoBehaviour
{
	public Collider playerCollider;	
    public PlayerMovement player;

	public Animator animator;
    void OnTriggerEnter(Collider other)
    {
        if(other == playerCollider ){
			if(!player.isHiding || !player.isCrouching){
				animator.Play("IdleToRun");
			}		
		}
    }
}
