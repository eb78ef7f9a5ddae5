/*
 * Stages the ghost's introduction. At scene start it parks the object named "Spectre" at a fixed
 * spot, facing the player, with its introduction animation frozen. The player's first entry into
 * this trigger starts the intro text and hops the ghost through two points three seconds apart,
 * then unfreezes the animation at a third point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpectreStartCollision : MonoBehaviour
{ 
    public GameObject player;
    public SpectreUI spectreUI;
    private bool alreadyEntered;
    void Start()
    {
        GameObject spectre = GameObject.Find("Spectre");
        spectre.transform.localPosition = new Vector3(0,1.7f, 36.61f);
        spectre.transform.LookAt(player.transform);
        // Speed 0 holds "Spectre_Introduction" still until spectreStart sets the speed to 1.
        spectre.GetComponent<Animator>().speed = 0;
        spectre.GetComponent<Animator>().Play("Spectre_Introduction");
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "First Person Player" && !alreadyEntered)
        {
            StartCoroutine(spectreStart());
            // alreadyEntered is only ever set to true, so the sequence runs once per scene.
            alreadyEntered = true;
        }
    }

    private IEnumerator spectreStart()
    {
        StartCoroutine(spectreUI.SpectreBegin());
        GameObject spectre = GameObject.Find("Spectre");
        spectre.transform.localPosition = new Vector3(-3.51f, 1.3697777f, 15.73999f);
        spectre.transform.LookAt(player.transform);
        yield return new WaitForSeconds(3);
        spectre.transform.localPosition = new Vector3(25.96f, 4.8420906f, -31.76001f);
        spectre.transform.LookAt(player.transform);
        yield return new WaitForSeconds(3);
        spectre.transform.localPosition = new Vector3(-6.79f, -0.32f, -19.13f);
        spectre.transform.LookAt(player.transform);
        spectre.GetComponent<Animator>().speed = 1;
        spectre.GetComponent<Animator>().Play("Spectre_Introduction");
    }
}
