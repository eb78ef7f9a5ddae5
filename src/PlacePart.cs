/*
 * Places a windmill part when the player presses E inside this trigger while equipSlot's name
 * matches neededItem. The name is checked only on entering, so hasItem stays set until the player
 * leaves; placing shows the part and destroys the placeholder, whose outline signals when placing
 * is possible.
 */
using UnityEngine;

public class PlacePart : MonoBehaviour
{

    public GameObject windmillPart;
    public GameObject placeholderItem;
    public GameObject equipSlot;

    public Collider player;

    public string neededItem;
   
    private bool hasItem;

    // Update is called once per frame
    void Update()
    {
        if (hasItem && Input.GetKeyDown(KeyCode.E))
        {

            //Activate windmill
            windmillPart.SetActive(true);
            Destroy(placeholderItem);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other == player &&  equipSlot.name == neededItem)
        {
            placeholderItem.GetComponent<cakeslice.Outline>().eraseRenderer = false;
            hasItem = true;

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other == player)
        {
            hasItem = false;
            placeholderItem.GetComponent<cakeslice.Outline>().eraseRenderer = true;
        }
    }

}
