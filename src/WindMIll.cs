/*
 * Checks every frame whether cable, battery and wing are all active in the hierarchy. Once they
 * are, it enables the ending camera and the RotateLD and Rotate components. On the first such
 * frame only, it also plays the windmill sound and hides zidovi, fogOkolo and the Player.
 */
using UnityEngine;

public class WindMIll : MonoBehaviour
{
    public GameObject cable;
    public GameObject battery;
    public GameObject wing;

    public GameObject pivotLD;
    public GameObject pivot;

    public GameObject zidovi;
    public GameObject fogOkolo;
    public GameObject kamera; 
    public GameObject Player;

    /// <summary>
    /// ugasi gates the one-time step, while the log line and the component enables repeat every
    /// frame after completion.
    /// </summary>
    bool ugasi = true;

    AudioSource windmillSound;
    // Start is called before the first frame update
    void Start()
    {
        windmillSound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(cable.activeInHierarchy==true && battery.activeInHierarchy==true && wing.activeInHierarchy==true){
            kamera.SetActive(true);
            if(ugasi){
                windmillSound.Play(); 
                zidovi.SetActive(false);
                fogOkolo.SetActive(false);
                Player.SetActive(false);
                ugasi=false;
            }
            Debug.Log("Game Complete");

            pivotLD.GetComponent<RotateLD>().enabled = true;
            pivot.GetComponent<Rotate>().enabled = true;
            
        }
    }
}
