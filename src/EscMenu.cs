/*
 * Toggles a pause menu with Escape: each press flips showUI, shows or hides the menu, disables the
 * camera script while it is open, and frees or locks the cursor to match.
 */
using UnityEngine;

public class EscMenu : MonoBehaviour
{
    public bool showUI;
    public GameObject escapeMenu;
    public GameObject mainCamera;
    void Start()
    {
        showUI = false;
        escapeMenu.SetActive(showUI);

    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            showUI = !showUI;
            escapeMenu.SetActive(showUI);
            (mainCamera.GetComponent("CameraScript") as MonoBehaviour).enabled = !showUI;
            if (showUI)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }
            else
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }
    }
}
