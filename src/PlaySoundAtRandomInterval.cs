/*
 * Plays a random clip from the list at random intervals for as long as the object lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaySoundAtRandomInterval : MonoBehaviour
{

    [SerializeField]
    private AudioClip[] clips;
    private int clipIndex;
    private AudioSource audio;
    [Header("Parametri za random vrijeme")]
    public int prviRand = 30;
    public int drugiRand = 45;
    // Start is called before the first frame update
    void Start()
    {
        audio = gameObject.GetComponent<AudioSource>();
        StartCoroutine(PlaySound());
    }

    IEnumerator PlaySound()
    {
        // Int Random.Range excludes the upper bound, so with 30 and 45 the wait is 30 to 44 whole
        // seconds; the next wait starts after the clip's length.
        yield return new WaitForSeconds(Random.Range(prviRand, drugiRand));
        clipIndex = Random.Range(0, clips.Length);
        audio.PlayOneShot(clips[clipIndex], 1);
        yield return new WaitForSeconds(clips[clipIndex].length);

        StartCoroutine(PlaySound());
    }
}
