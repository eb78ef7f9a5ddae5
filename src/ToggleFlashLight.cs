/*
 * Each F press toggles the light object and plays the click. Fog density is set to 0.1 with the
 * light on and 0.2 with it off. The light starts off, matching active's default of false.
 */
using UnityEngine;

public class ToggleFlashLight : MonoBehaviour
{
    [SerializeField] private GameObject lightSource;
    bool active;
    public AudioSource click;

    void Start()
    {
        lightSource.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            if (!active)
            {
                lightSource.gameObject.SetActive(true);
                RenderSettings.fogDensity = 0.1f;
                click.Play();
                active = true;
            }
            else
            {
                lightSource.gameObject.SetActive(false);
                RenderSettings.fogDensity = 0.2f;
                click.Play();
                active = false;
            }
        }
    }
}
