/*
 * When an object tagged "Werewolf" enters, this starts the chase on the Werewolf_Walk of the first
 * object found with that tag.
 */
using UnityEngine;

public class WerewolfAI : MonoBehaviour
{
    public GameObject cube;
    public  Werewolf_Walk walk_script;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Werewolf")
        {
            walk_script = GameObject.FindWithTag("Werewolf").GetComponent<Werewolf_Walk>();
            walk_script.atFirstPerson();
        }
    }
}
