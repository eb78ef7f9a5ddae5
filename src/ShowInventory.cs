/*
 * Toggles the inventory panel with I: while it is open the camera script is disabled and the
 * cursor freed, and on closing the cursor is locked and hidden again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowInventory : MonoBehaviour
{
    public bool showUI;
    public GameObject inventoryUI;
    public GameObject mainCamera;
    // Start is called before the first frame update
    void Start()
    {
        showUI = false;
        inventoryUI.SetActive(showUI);

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.I))
        {
            showUI = !showUI;
            inventoryUI.SetActive(showUI);
            (mainCamera.GetComponent("CameraScript") as MonoBehaviour).enabled = !showUI;
            if(showUI)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }else
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }
    }
}
