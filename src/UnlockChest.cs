/*
 * The chest opens only while the player's collider is in the trigger and equippedItem's name
 * matched neededItem at the moment of entry. Pressing E then shows the opened chest and its item
 * and destroys this object.
 */
using UnityEngine;

public class UnlockChest : MonoBehaviour
{
    public GameObject equippedItem;
    public GameObject openedChest;
    public GameObject itemInside;
    public Collider playerCollider;
    public string neededItem;
    private bool hasItem = false;
    
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && hasItem == true)
        {
            openedChest.SetActive(true);
            itemInside.SetActive(true);
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Checked only on entry, so equipping the right item while already inside leaves hasItem
        // false.
        if (other == playerCollider && equippedItem.name == neededItem)
        {
            hasItem = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other == playerCollider)
        {
            hasItem = false;
        }
    }
}
