/*
 * Has no trigger of its own: KillPlayer, called by other code, blacks out the screen, starts the
 * death sound if idle and reloads the level when the sound stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class DeathBySpectre : MonoBehaviour
{
    public Collider player;

    public AudioSource deathSound;
    public AudioSource spectreAlertSource;
    public AudioSource spectreRestSource;
    public GameObject blackSquare;

    public void KillPlayer()
    {

        blackSquare.SetActive(true);
        if (!deathSound.isPlaying)
        {
            deathSound.PlayOneShot(deathSound.clip);
        }
        // Deactivating this object before the sound ends cancels the reload.
        StartCoroutine(waitForSound());
    }
    private IEnumerator waitForSound()
    {
        yield return new WaitWhile(() => deathSound.isPlaying);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }


    }
