/*
 * Clicking this slot's button copies its item's display name and icon onto the shared equip slot
 * object and image. It then turns the player's rock throwing on only when that name is exactly
 * "Rock".
 */
using UnityEngine;
using UnityEngine.UI;

public class Slot : MonoBehaviour
{
    public InventoryItemData emptySlot;
    public InventoryItemData data;
    public UnityEngine.UI.Button button;
    public GameObject equipSlot;
    ThrowRock throwRock;
    GameObject player;
    public Image equipUI;

    void Start()
    {
        // Start needs a scene object named exactly "First Person Player" that carries a ThrowRock
        // component, or the following GetComponent call throws.
        player = GameObject.Find("First Person Player");
        throwRock = player.GetComponent<ThrowRock>();
        button.onClick.AddListener(() => { Equip(); } );
    }

    void Equip()
    {
        equipSlot.name = data.displayName;
        equipUI.sprite = data.icon;
        Debug.Log(equipSlot.name);
        if (equipSlot.name == "Rock")
        {
            throwRock.rockEquipped = true;
        }
        else throwRock.rockEquipped = false;
    }
}
