/*
 * Single inventory reached through the static current field. Stacks are kept in a list and in a
 * dictionary keyed by item definition, so adding a known item only grows its stack while a new
 * item gets a fresh stack shown in the first empty UI slot. Removing decrements the stack, and at
 * zero clears the item's slot and drops it from both collections.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventorySystem : MonoBehaviour
{
    public static InventorySystem current;

    public List<InventoryItem> inventory { get; private set; }
    private Dictionary<InventoryItemData, InventoryItem> itemDictionary;

    public InventoryItemData emptySlot;

    public InventorySlots inventorySlots;
    void Awake()
    {
        // Set in Awake so other scripts' Start and Update calls find it already assigned.
        current = this;
        inventory = new List<InventoryItem>();
        itemDictionary = new Dictionary<InventoryItemData, InventoryItem>();

    }

    public InventoryItem Get(InventoryItemData referenceData)
    {
        if (itemDictionary.TryGetValue(referenceData, out InventoryItem value))
        {
            return value;
        }
        return null;
    }

    public void Add(InventoryItemData referenceData)
    {
        if (itemDictionary.TryGetValue(referenceData, out InventoryItem value))
        {
            value.AddToStack();
        }
        else
        {
            InventoryItem newItem = new InventoryItem(referenceData);
            inventory.Add(newItem);
            itemDictionary.Add(referenceData, newItem);

            inventorySlots.SetSlot(inventorySlots.FindItem(null), referenceData);


        }

    }

    public void Remove(InventoryItemData referenceData)
    {
        if (itemDictionary.TryGetValue(referenceData, out InventoryItem value))
        {
            value.RemoveFromStack();

            if (value.stackSize == 0)
            {
                int index = inventorySlots.FindItem(referenceData);

                if (index >= 0)
                    inventorySlots.RemoveSlot(index, emptySlot);
                inventory.Remove(value);
                itemDictionary.Remove(referenceData);
            }
        }
    }
}
