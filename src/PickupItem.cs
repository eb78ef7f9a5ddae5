/*
 * Lets the player pick up an item by pressing E while inside this trigger. Entering shows the
 * outline and exiting hides it through eraseRenderer; a pickup adds the item data to the shared
 * inventory and destroys the item's object.
 */
using UnityEngine;

public class PickupItem : MonoBehaviour
{
    public GameObject objectOfItem;
    public InventoryItemData item;

    public Collider player;

    public cakeslice.Outline outline;

    

    private bool isInRange;

    private void Start()
    {
        isInRange = false;
        outline.eraseRenderer = true;
    }
    // Update is called once per frame
    void Update()
    {
        if(isInRange && Input.GetKeyDown(KeyCode.E))
        {
            InventorySystem.current.Add(item);

           

            Destroy(objectOfItem);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other == player)
        {
            isInRange = true;
            outline.eraseRenderer = false;

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other == player)
        {
            isInRange = false;
            outline.eraseRenderer = true;
        }
    }

    public InventoryItemData GetData()
    {
        return item;
    }

}
