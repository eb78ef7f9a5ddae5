/*
 * Pause menu buttons: resume reverses what EscMenu does on opening, and quit plays a click and
 * exits.
 */
using UnityEngine;

public class EscMenuActions : MonoBehaviour
{
    public AudioSource click;
    public GameObject escapeMenu;
    public GameObject mainCamera;
    public EscMenu menu;
    public void ResumeGame()
    {
        click.Play();
        (mainCamera.GetComponent("CameraScript") as MonoBehaviour).enabled = true;
        escapeMenu.SetActive(false);
        // Resetting the shared flag makes the next Escape press open the menu again instead of
        // closing it.
        menu.showUI = false;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void QuitGame()
    {
        click.Play();
        Application.Quit();
    }
}
