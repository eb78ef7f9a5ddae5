/*
 * Runs the closing cutscene from Update: while krajIgre is set, this object glides toward
 * PositionB as fog thins, then speeds up. The first such frame hides PlayerUi and starts
 * TimerZaFade, which after 22 seconds shows fadeUI and sets startFade. Fading then raises the fade
 * image's alpha each frame and, once it passes 1, shows the text and stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ClosingCutscene : MonoBehaviour
{
    bool krajIgre;
    private bool startFade;
    public GameObject PositionB;
    public Image fade;
    public float speed = 3f;
    public float fadeSpeed = 1f;
    private float maxFade = 1f;
    private float pocetniFade = 0.000000001f;
    public GameObject PlayerUi;
    public GameObject fadeUI;
    private float fogDensity = 0.2f;

    private bool density = true;

    private bool changeSpeed;
    public GameObject text;
    private bool timer = true;
    // Start is called before the first frame update
    void Start()
    {
        krajIgre = true;
    }

    IEnumerator TimerZaFade()
    {
        yield return new WaitForSeconds(22);
        startFade = true;
        fadeUI.SetActive(true);

        Debug.Log("nutra je");
    }

    // Update is called once per frame
    void Update()
    {
        if (krajIgre)
        {
            Debug.Log("a");
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, PositionB.transform.position, Time.deltaTime * speed);
            RenderSettings.fogDensity = fogDensity;
            if (density)
            {
                // From 0.2 at 0.06 per second, fog reaches the 0.007 floor after about 3.2
                // seconds, which switches on the speed ramp.
                fogDensity -= Time.deltaTime * 0.06f;

                if (fogDensity < 0.007)
                {
                    fogDensity = 0.007f;
                    density = false;
                    changeSpeed = true;
                }
            }
            if (changeSpeed)
            {
                // Speed rises by 1 per second, from the default 3 to the cap of 10 in about 7
                // seconds.
                speed += Time.deltaTime * 1f;

                if (speed > 10)
                {
                    speed = 10;
                    changeSpeed = false;
                }
            }
            if (krajIgre && timer)
            {

                PlayerUi.SetActive(false);
                StartCoroutine(TimerZaFade());
                timer = false;
            }

        }
            if (startFade)
            {
                Debug.Log("fade");
                var c = fade.color;
                // maxFade is 1, so alpha equals pocetniFade; at fadeSpeed 1 the image is opaque
                // about a second after fading starts.
                c.a = pocetniFade / maxFade;
                fade.color = c;
            pocetniFade += Time.deltaTime * fadeSpeed;


                if (c.a > 1)
                {
                    text.gameObject.SetActive(true);
                    
                    startFade = false;
                    c.a = 1;
                }
            }
        
        
    }
}
