/*
 * While rockEquipped is set, which Slot does when "Rock" is equipped, pressing E spawns a rock two
 * units along the camera ray through the mouse and launches it forward at 15. It then removes the
 * rock item from the inventory and resets the equip slot to the empty item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThrowRock : MonoBehaviour
{
    public Camera cam;
    public GameObject rockPrefab;
    public bool rockEquipped;
    public InventoryItemData emptySlot;
    public GameObject equipUI;
    public Image equipImage;
    public GameObject inventory;
    public InventoryItemData inventoryItemData;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (rockEquipped && Input.GetKeyDown(KeyCode.E))
        {
            Ray camRay = cam.ScreenPointToRay(Input.mousePosition);
            // Difference of two points one unit apart on the ray, which is the ray's unit
            // direction, used to orient the rock.
            Vector3 force = camRay.GetPoint(1) - camRay.GetPoint(0);
            GameObject newRock = Instantiate(rockPrefab, camRay.GetPoint(2), Quaternion.LookRotation(force));
            Physics.IgnoreCollision(newRock.GetComponent<Collider>(), GetComponent<Collider>());
            newRock.GetComponent<Rigidbody>().velocity = newRock.transform.forward * 15;
            newRock.GetComponent<Rigidbody>().AddTorque(Vector3.up * Random.Range(1,50));
            // Clearing the flag limits each equip to one throw.
            rockEquipped = false;
            InventorySystem.current.Remove(inventoryItemData);
            equipUI.name = emptySlot.displayName;
            equipImage.sprite = emptySlot.icon;
        }
    }
}
