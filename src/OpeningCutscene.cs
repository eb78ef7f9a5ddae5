/*
 * Plays the opening as one coroutine started in Start: the fade overlay goes out, back in and out
 * again, then the player is rolled about its z axis in two stages. Finally the cutscene UI is
 * hidden, player info shown, and the movement and camera scripts enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpeningCutscene : MonoBehaviour
{
    public GameObject player;
    public CameraScript cameraScript;
    public Image fade;

    public GameObject UI;
    public GameObject playerInfo;
    float startingRotation;
 
    // Start is called before the first frame update
    void Start()
    {
        // This z angle is the baseline the roll loops measure against.
        startingRotation = player.transform.rotation.eulerAngles.z;
        StartCoroutine(fadeIntoScene());
        
    }

    IEnumerator fadeIntoScene()
    {
        Color newColor = fade.color;
        float colorValue;
        while(fade.color.a > 0)
        {
            // At 0.2 per second a fade from full opacity takes about 5 seconds; the return at 0.7
            // per second about 1.4.
            colorValue = newColor.a - Time.deltaTime * 0.2f;
            newColor = new Color(newColor.r, newColor.g, newColor.b, colorValue);

            fade.color = newColor;
            yield return null;
        }

        //Delay
        while(fade.color.a < 1)
        {
            colorValue = newColor.a + Time.deltaTime * 0.7f;
            newColor = new Color(newColor.r, newColor.g, newColor.b, colorValue);

            fade.color = newColor;
            yield return null;
        }

        while (fade.color.a > 0)
        {
            colorValue = newColor.a - Time.deltaTime * 0.2f;
            newColor = new Color(newColor.r, newColor.g, newColor.b, colorValue);

            fade.color = newColor;
            yield return null;
        }

        // Euler z reads back in 0 to 360, so the 320 and 359 caps end each loop if the angle wraps
        // before the 90 degree difference is reached.
        while(player.transform.rotation.eulerAngles.z - startingRotation < 90)
        {

            if(player.transform.rotation.eulerAngles.z > 320)
            {
                break;
            }
            player.transform.Rotate(0, 0, Time.deltaTime * 17, Space.Self);
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);

        while (player.transform.rotation.eulerAngles.z - startingRotation < 90)
        {
            if(player.transform.rotation.eulerAngles.z > 359)
            {
                break;
            }
            player.transform.Rotate(0, 0, Time.deltaTime * 22, Space.Self);
            yield return null;
        }
        
        UI.SetActive(false);
        playerInfo.SetActive(true);
        player.GetComponent<PlayerMovement>().enabled = true;
        cameraScript.enabled = true;


    }
}
