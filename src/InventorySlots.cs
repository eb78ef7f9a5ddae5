/*
 * Maps item definitions to UI slot buttons: setting a slot shows the icon and stores the data,
 * removing clears both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventorySlots : MonoBehaviour
{
    public List<Slot> slots;

    public ThrowRock throwRock;

    public void SetSlot(int index, InventoryItemData sentData)
    {
        slots[index].button.image.sprite = sentData.icon;
        slots[index].data = sentData;

        
    }

    /// <summary>
    /// Scans the first 16 slots and returns -1 on no match; passing null finds the first empty
    /// slot.
    /// </summary>
    public int FindItem(InventoryItemData inventoryItemData)
    {
        for (int i = 0; i < 16; i++)
        {
            if (slots[i].data == inventoryItemData)
            {
                return i;
            }
        }
        return -1;
    }

    public void RemoveSlot(int index, InventoryItemData sentData)
    {
        slots[index].button.image.sprite = null;

        slots[index].data = null;
    }

}
