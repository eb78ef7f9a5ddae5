/*
 * Runs the spectre's defeat when this object enters a collider named Water. Start finds the blade,
 * the ground animator and the spectre by name, hides the blade's outline, disables its pickup and
 * stops this object's particles. The trigger then splashes, kills the spectre, raises the ground,
 * stops the spectre's floating and ghost animation, makes the blade pickable and starts the defeat
 * UI coroutine.
 */
using UnityEngine;

public class FallingBoulderEvent : MonoBehaviour
{
    private ParticleSystem particles;
    public AudioSource splashSource;
    public AudioClip risingGroundSound;
    public SpectreUI spectreUI;
    private Animator groundAnim;
    private GameObject spectre;
    private SpectreBehaviour spectreBehaviour;

    GameObject blade;
    PickupItem pickupItem;
    cakeslice.Outline outline;
    // Start is called before the first frame update
    void Start()
    {
        blade = GameObject.Find("Blade Root");
        pickupItem = blade.GetComponent<PickupItem>();
        outline = blade.GetComponent<cakeslice.Outline>();

        // The blade stays unpickable and unhighlighted until the boulder lands in the water.
        outline.enabled = false;
        pickupItem.enabled = false;


        
        groundAnim = GameObject.Find("SpectreExtraGround").GetComponent<Animator>();
        spectre = GameObject.Find("Spectre");
        spectreBehaviour = spectre.GetComponent<SpectreBehaviour>();
        particles = GetComponent<ParticleSystem>();
        particles.Stop();
    }

    // Update is called once per frame
    void Update()
    {
       

    }




    void OnTriggerEnter(Collider collider)
    {
        if (collider.name == "Water")
        {
            splashSource.Play();
            particles.Play();
            spectreBehaviour.KillSpectre();
            groundAnim.Play("RiseGround");
            splashSource.PlayOneShot(risingGroundSound);
            



            spectre.GetComponent<Floater>().enabled = false;
            spectre.GetComponent<AnimateGhost>().enabled = false;

            pickupItem.enabled = true;
            outline.enabled = true;


            StartCoroutine(spectreUI.DefeatSpectre());
        }
    }
}
