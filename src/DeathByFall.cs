/*
 * Kills the player on entering this trigger: shows blackSquare, plays the death sound unless it is
 * already playing, and reloads the active scene once the sound ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathByFall : MonoBehaviour
{
	public Collider player;
    public AudioSource deathSound;
    public GameObject blackSquare;
    
    void OnTriggerEnter(Collider other)
    {
        if(other == player ){
			
			blackSquare.SetActive(true);
            if (!deathSound.isPlaying) {
                deathSound.PlayOneShot(deathSound.clip);
            }
            StartCoroutine(waitForSound());
		}
    }

    private IEnumerator waitForSound()
    {
        yield return new WaitWhile (() => deathSound.isPlaying);
        // Reloading by build index restarts the current level.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
