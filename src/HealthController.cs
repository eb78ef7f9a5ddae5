/*
 * Tracks player health against particle hits and drives a red screen overlay, sounds and death.
 * Each hit removes 2 health, restarts the regen cooldown and may cough; Update counts the cooldown
 * down, starts heavy breathing, then regenerates health at regenRate per second until full. Once
 * health falls below 1, Update starts the death coroutine, disables the component, and the
 * coroutine reloads the scene after the death sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HealthController : MonoBehaviour
{
    [Header("HealthInfo")]
    public float maxHealth = 255f;
    public float currentHealth = 255f;


    [Header("Red Circle Image")]
    [SerializeField]
    private Image redCircleImage;

    [Header("Audio")]
    [SerializeField]
    private AudioClip cough;
    [SerializeField]
    private AudioClip regenHeavyBrething;

    private AudioSource healthAudioSource;

    private bool alreadyPlayingCough;
    private bool alreadyPlayingRegen;

    private bool regen;
    private bool dead;
    private bool startRegenCooldown;

    [Header("Health regen stats")]
    [SerializeField]
    private int regenRate = 1;
    [SerializeField]
    private float regenCooldown = 3f;

    [SerializeField]
    private float maxRegenCooldown = 3f;

    [Header("Death")]
    public AudioSource deathSound;
    public GameObject blackSquare;

    private void Start()
    {
        healthAudioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Clears the cough flag only after the source stops plus half a second, so coughs cannot
    /// overlap.
    /// </summary>
    IEnumerator AfterPlayed(AudioSource audioSource)
    {
        yield return new WaitWhile(() => audioSource.isPlaying);
        yield return new WaitForSeconds(0.5f);
        alreadyPlayingCough = false;
    }
    void OnParticleCollision(GameObject other)
    {
        if (currentHealth > 0)
        {
            regen = false;
            // With the defaults, 255 health takes 128 hits to drop below 1.
            currentHealth -= 2;


            UpdateHealth();

            regenCooldown = maxRegenCooldown;
            startRegenCooldown = true;

            // Stopping the source cuts off the breathing; its flag is cleared only in the cough
            // branch below.
            if (alreadyPlayingRegen)
            {
                healthAudioSource.Stop();
            }

            if (alreadyPlayingCough == false && currentHealth > 0)
            {


                alreadyPlayingRegen = false;
                healthAudioSource.volume = 0.04f;
                healthAudioSource.PlayOneShot(cough);
                alreadyPlayingCough = true;
                StartCoroutine(AfterPlayed(healthAudioSource));
            }




        }

        if (currentHealth < 1)
        {
            dead = true;
        }
    }


    void UpdateHealth()
    {
        Color newColor = redCircleImage.color;
        // Overlay opacity rises as health falls: at 255 of 255 it is 0, at 127.5 it is 0.5, at 0
        // fully opaque.
        newColor.a = 1f - (currentHealth / maxHealth);

        redCircleImage.color = newColor;
    }

    void playRegenSound()
    {
        if (alreadyPlayingRegen == false)
        {
            healthAudioSource.volume = 0.02f;
            healthAudioSource.PlayOneShot(regenHeavyBrething);
            alreadyPlayingRegen = true;
        }
    }


    // Update is called once per frame
    void Update()
    {
       
        if (startRegenCooldown)
        {
            regenCooldown -= Time.deltaTime;
            if (regenCooldown <= 0)
            {
                regen = true;
                startRegenCooldown = false;

            }

            // Breathing starts 0.7 seconds into the default 3-second cooldown; playRegenSound's
            // flag keeps it from restarting every frame.
            if (regenCooldown <= 2.3 && !dead)
            {
                playRegenSound();
            }
        }



        if (regen && !dead)
        {

            // The 0.01 margin snaps health to exactly max near the top, which also ends regen; at
            // regenRate 1 a refill from 0 takes 255 seconds.
            if (currentHealth <= maxHealth - 0.01)
            {


                currentHealth += Time.deltaTime * regenRate;
                UpdateHealth();
            }
            else
            {
                currentHealth = maxHealth;
                regenCooldown = maxRegenCooldown;

                regen = false;
            }
        }

        if (dead)
        {

            StartCoroutine(waitForSound());

            
            // Disabling stops Update, so the death coroutine is started only once.
            this.enabled = false;
        }
    }

    IEnumerator waitForSound()
    {
        blackSquare.SetActive(true);


        //Play Sound
        if (!deathSound.isPlaying)
        {
            deathSound.PlayOneShot(deathSound.clip);
        }
        yield return new WaitWhile(() => deathSound.isPlaying);
        //Restart scene
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

}
