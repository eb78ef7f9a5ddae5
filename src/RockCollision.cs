/*
 * Handles a thrown rock hitting water or the spectre. Water plays a splash and particles and,
 * unless the rock hit the spectre first, sends the spectre after the rock's position; a spectre
 * hit hurts it and marks the rock so a later water landing does not call it. Either way collisions
 * with the spectre are turned off, and because OnTriggerEnter is a coroutine each entry schedules
 * the rock's destruction 10 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class RockCollision : MonoBehaviour
{
    private ParticleSystem particles;
    private GameObject spectre;
    private SpectreBehaviour spectreBehaviour;
    public AudioSource splashSource;
    bool ignoreWater;
    // Start is called before the first frame update
    void Start()
    {
        spectre = GameObject.Find("Spectre");
        spectreBehaviour = GameObject.Find("Spectre").GetComponent<SpectreBehaviour>();
        particles = GetComponent<ParticleSystem>();
        particles.Stop();
        ignoreWater = false;
    }

    // Update is called once per frame
    void Update()
    {
      
    }


    IEnumerator OnTriggerEnter(Collider collider)
    {
        if(collider.name == "Water")
        {
            splashSource.Play();
            particles.Play();


            if(!ignoreWater)
            {
                spectreBehaviour.getRock = true;
                spectreBehaviour.sourceTransform = transform;

            }


            Physics.IgnoreCollision(GetComponent<Collider>(), spectre.GetComponent<Collider>());
            Physics.IgnoreCollision(GetComponent<Collider>(), collider);
            ignoreWater = false;
        }
        if(collider.name == "Spectre")
        {
            ignoreWater = true;

            spectreBehaviour.HurtSpectre();
            
            Physics.IgnoreCollision(GetComponent<Collider>(), spectre.GetComponent<Collider>());
        }

        yield return new WaitForSeconds(10f);
        Destroy(gameObject);


    }
}
