/*
 * On the player's first entry, plays blood particles and sound and shows the clue.
 */
using UnityEngine;

public class BloodSplat : MonoBehaviour
{
	public ParticleSystem blood;
	public GameObject clue; //Spawns ClueUI
	public AudioSource bloodSound;

	public Collider player;

    void OnTriggerEnter(Collider other)
    {
        if (other == player){
			blood.Play();
			bloodSound.Play();
			clue.SetActive(true);
			// Disabling the trigger keeps it from firing again.
			GetComponent<Collider>().enabled = false;
		}
			
    }
}
