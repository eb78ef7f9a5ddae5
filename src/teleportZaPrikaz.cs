/*
 * Keys 1–4 move the Player to teleport0–teleport3. Key 5 flips between fog on with svijetlo hidden
 * and fog off with svijetlo shown.
 */
using UnityEngine;

public class teleportZaPrikaz : MonoBehaviour
{
    public Transform teleport0;
    public Transform teleport1;
    public Transform teleport2;
    public Transform teleport3;

    public GameObject Player;

    /// <summary>
    /// While a is true, the next key-5 press turns fog on and hides svijetlo; while it is false,
    /// the press does the reverse.
    /// </summary>
    public bool a=true;

    public GameObject svijetlo;

     void Update()
    {
        if(Input.GetKeyDown(KeyCode.Alpha1) ){
            Player.transform.position = teleport0.transform.position;
        }
        if(Input.GetKeyDown(KeyCode.Alpha2) ){
            Player.transform.position = teleport1.transform.position;
        }
        if(Input.GetKeyDown(KeyCode.Alpha3) ){
            Player.transform.position = teleport2.transform.position;
        }

        if(Input.GetKeyDown(KeyCode.Alpha4) ){
            Player.transform.position = teleport3.transform.position;
        }
        if(Input.GetKeyDown(KeyCode.Alpha5)){
            if(a){
            RenderSettings.fog = true;
            svijetlo.SetActive(false);
            a=false;
            }
            else{
            svijetlo.SetActive(true);
            RenderSettings.fog = false;
            a = true;
            }
        }
    }
}
