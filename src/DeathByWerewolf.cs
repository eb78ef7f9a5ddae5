/*
 * Resolves werewolf contact by what the player holds: with the Sword equipped it calls
 * werewolf_Walk.setKilled(true) and the player lives; otherwise the usual death runs, with a black
 * screen, the running sound off, the death sound and a scene reload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathByWerewolf : MonoBehaviour
{
	public Collider player;
    public AudioSource deathSound;
    public AudioSource running;
    public GameObject blackSquare;

    public GameObject equippedItem;

    public Werewolf_Walk werewolf_Walk;
    void OnTriggerEnter(Collider other)
    {
        if (other == player)
        {
            // Matches the object's exact, case-sensitive name, so renaming the sword object
            // changes the outcome.
            if(equippedItem.name == "Sword")
            {
                werewolf_Walk.setKilled(true);
            }
            else
            {
                blackSquare.SetActive(true);
                running.enabled = false;
                if (!deathSound.isPlaying)
                {
                    deathSound.PlayOneShot(deathSound.clip);
                }
                StartCoroutine(waitForSound());

            }
			
			
		}
    }
    
    private IEnumerator waitForSound()
    {
        yield return new WaitWhile (() => deathSound.isPlaying);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
