/*
 * Reveals a key once a clue object is active and the player presses E inside this trigger. Update
 * latches clueRevealed the first frame the clue is active in the hierarchy; the range flag and
 * outline respond to the player only after that, and pressing E destroys the covering object and
 * activates the key.
 */
using UnityEngine;

public class RevealKey : MonoBehaviour
{
    public GameObject objectOfItem;
    public GameObject key;
    public GameObject clue;
    public Collider player;
    public cakeslice.Outline outline;
    private bool isInRange;
    public bool clueRevealed;

    // Start is called before the first frame update
    void Start()
    {
        isInRange = false;
        outline.eraseRenderer = true;

        clueRevealed = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (clue.activeInHierarchy)
        {
            clueRevealed = true;
        }
        if (isInRange && Input.GetKeyDown(KeyCode.E) && clueRevealed)
        {

            Destroy(objectOfItem);
            key.SetActive(true);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other == player && clueRevealed == true)
        {
            Debug.Log("Colided");
            isInRange = true;
            outline.eraseRenderer = false;

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other == player && clueRevealed == true)
        {
            isInRange = false;
            outline.eraseRenderer = true;
        }
    }
}
