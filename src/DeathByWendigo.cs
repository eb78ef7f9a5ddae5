/*
 * Wendigo contact: when the player enters the trigger, the screen goes black, the running audio
 * component is disabled, the death sound plays if idle, and the active scene reloads after it
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathByWendigo : MonoBehaviour
{
	public Collider player;
    public AudioSource deathSound;
    public AudioSource running;
    public GameObject blackSquare;
    void OnTriggerEnter(Collider other)
    {
        if(other == player ){
			
			blackSquare.SetActive(true);
			running.enabled = false;
			if (!deathSound.isPlaying) {
			   deathSound.PlayOneShot(deathSound.clip);
            }
            StartCoroutine(waitForSound());
		}
    }
    
    private IEnumerator waitForSound()
    {
        yield return new WaitWhile (() => deathSound.isPlaying);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
