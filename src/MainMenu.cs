/*
 * Menu buttons: start loads the scene after the current one in build order, quit exits; both play
 * a click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public AudioSource click;
    public void StartGame()
    {
        click.Play();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    

    public void QuitGame()
    {
        click.Play();
        Application.Quit();
    }
}
