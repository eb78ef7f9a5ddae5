/*
 * Eight-button lock puzzle: each child button reports its name here, which toggles the matching
 * cube between materials[0] and materials[1] and records the state in clicked. After every click
 * the button sound plays and the pattern is checked; when only buttons 2, 5 and 6 are on, the
 * prison door animation and sound play and the werewolf script is told the door opened. The door
 * object and its Animation are fetched by tag every frame in Update.
 */
using UnityEngine;


public class Parent_click : MonoBehaviour
{
    // Start is called before the first frame update
    public Renderer[] cubes;
    /// <summary>
    /// Index 0 is the off material and 1 the on one; cubes and clicked are indexed 0 to 7 in step
    /// with button0 to button7.
    /// </summary>
    public Material[] materials;
    public bool[] clicked;
    public Werewolf_Walk walk_script;
    Animation anim_door;
    GameObject prison;

    void Start()
    {
        walk_script = GameObject.FindWithTag("Werewolf").GetComponent<Werewolf_Walk>();
    }

    // Update is called once per frame
    void Update()
    {
        // Assigns prison and anim_door, which the door-opening branch of OnChildClick uses.
        prison = GameObject.FindWithTag("Prison_door");
        anim_door = prison.GetComponent<Animation>();
    }

    public void OnChildClick(string buttonName, AudioSource buttonSound)
    {

        // Each case flips one button: off sets the on material and true, on sets the off material
        // and false; unknown names change nothing but still play the sound and run the check.
        switch (buttonName)
        {
            case "button0":
               
                if (clicked[0] == false)
                {
                    cubes[0].sharedMaterial = materials[1];
                    clicked[0] = true;
                }
                else
                {
                    cubes[0].sharedMaterial = materials[0];
                    clicked[0] = false;
                }
                break;
            case "button1":
                
                if (clicked[1] == false)
                {
                    cubes[1].sharedMaterial = materials[1];
                    clicked[1] = true;
                }
                else
                {
                    cubes[1].sharedMaterial = materials[0];
                    clicked[1] = false;
                }
                break;
            case "button2":
                
                
                if (clicked[2] == false)
                {
                    cubes[2].sharedMaterial = materials[1];
                    clicked[2] = true;
                }
                else
                {
                    cubes[2].sharedMaterial = materials[0];
                    clicked[2] = false;
                }
                break;
            case "button3":
                
                if (clicked[3] == false)
                {
                    cubes[3].sharedMaterial = materials[1];
                    clicked[3] = true;
                }
                else
                {
                    cubes[3].sharedMaterial = materials[0];
                    clicked[3] = false;
                }
                break;
            case "button4":
                
                if (clicked[4] == false)
                {
                    cubes[4].sharedMaterial = materials[1];
                    clicked[4] = true;
                }
                else
                {
                    cubes[4].sharedMaterial = materials[0];
                    clicked[4] = false;
                }
                break;
            case "button5":
                
                if (clicked[5] == false)
                {
                    cubes[5].sharedMaterial = materials[1];
                    clicked[5] = true;
                }
                else
                {
                    cubes[5].sharedMaterial = materials[0];
                    clicked[5] = false;
                }
                break;
            case "button6":
                
                if (clicked[6] == false)
                {
                    cubes[6].sharedMaterial = materials[1];
                    clicked[6] = true;
                }
                else
                {
                    cubes[6].sharedMaterial = materials[0];
                    clicked[6] = false;
                }
                break;
            case "button7":
                
                if (clicked[7] == false)
                {
                    cubes[7].sharedMaterial = materials[1];
                    clicked[7] = true;
                }
                else
                {
                    cubes[7].sharedMaterial = materials[0];
                    clicked[7] = false;
                }
                break;
            default:
                break;
        }
        buttonSound.Play();
            // Example: pressing button2, button5 and button6 once each from all-off opens the
            // door; any other press then breaks the match until undone. The check runs on every
            // click, so returning to the pattern opens it again.
            if (!clicked[0] && !clicked[1] && clicked[2] && !clicked[3] && !clicked[4] && clicked[5] && clicked[6] && !clicked[7])
        {
           

            AudioSource sound = prison.GetComponent<AudioSource>();
            anim_door.Play("open_door");
            sound.Play(0);
            walk_script.OpenDoor();
        }
    }
}
