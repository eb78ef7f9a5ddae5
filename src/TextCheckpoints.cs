/*
 * A trigger zone that starts a SpectreUI hint, chosen by its checkpoint string, when the object
 * named "First Person Player" enters. The "ThrowBoulder" zone also shows the "KeyMapping" prompt
 * while the player is inside. Pressing E there pushes "FallingBoulder" once
 * SpectreBehaviour.endSpectre is true, and otherwise shows the wait hint.
 */
using UnityEngine;

public class TextCheckpoints : MonoBehaviour
{
    public string checkpoint;
    private GameObject keyMapping;
    public SpectreUI spectreUI;
    private GameObject spectre;
    private SpectreBehaviour spectreBehaviour;
    /// <summary>
    /// Each component has its own flag, and only the ThrowBoulder branch clears it, so for the
    /// "Boulder" and "Item" checkpoints this test always passes.
    /// </summary>
    private bool onlyOnce;

    // Start is called before the first frame update
    void Start()
    {
        onlyOnce = true;
        spectre = GameObject.Find("Spectre");
        keyMapping = GameObject.Find("KeyMapping");
        spectreBehaviour = spectre.GetComponent<SpectreBehaviour>();
        // Every checkpoint instance hides the key prompt at start.
        keyMapping.GetComponent<Renderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "First Person Player")
        {
            if (checkpoint == "Fireplace" )
            {
                StartCoroutine(spectreUI.RockHint());
                Physics.IgnoreCollision(other, GetComponent<Collider>());
            }

            // Checkpoint matching is exact and case-sensitive, so an unmatched string makes the
            // zone do nothing.
            if (checkpoint == "Boulder" && onlyOnce)
            {
                StartCoroutine(spectreUI.BoulderHint());
                Physics.IgnoreCollision(other, GetComponent<Collider>());
            }
            if (checkpoint == "Item" && onlyOnce)
            {
                StartCoroutine(spectreUI.ItemHint());
                Physics.IgnoreCollision(other, GetComponent<Collider>());
            }
            if (checkpoint == "ThrowBoulder")
            {
                keyMapping.GetComponent<Renderer>().enabled = true;
                if (onlyOnce)
                {
                    StartCoroutine(spectreUI.BoulderThrow());
                    onlyOnce = false;
                }
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "First Person Player" && checkpoint == "ThrowBoulder")
        {
            keyMapping.GetComponent<Renderer>().enabled = false;
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "First Person Player" && checkpoint == "ThrowBoulder")
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                // Until the ghost is beaten and sits at local z ≥ 28, E shows only the wait hint.
                if (spectreBehaviour.endSpectre)
                {
                    // Spins the boulder around the world up axis with a torque of 1000.
                    GameObject.Find("FallingBoulder").GetComponent<Rigidbody>().AddTorque(Vector3.up * 1000f);
                    keyMapping.GetComponent<Renderer>().enabled = false;
                }
                else
                    StartCoroutine(spectreUI.WaitSpectre());
            }
            
        }
    }
}
