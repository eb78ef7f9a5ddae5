/*
 * Runs the werewolf's nav-mesh chase and death. OpenDoor starts the howl and looping run sound and
 * sends the agent to "Werewolf_dest". Once atFirstPerson sets start, Update retargets dest every
 * frame. Clicking the werewolf while setSword(true) is in effect plays the death clip and sets
 * killed. Update then sinks it 0.05 units per frame, placing the cable at its spot once, and
 * destroys the werewolf object when its world y drops below 36.
 */
using UnityEngine;
using UnityEngine.AI;

public class Werewolf_Walk : MonoBehaviour
{
    NavMeshAgent agent;
    public GameObject dest;
    Animator animator;

    public AudioClip howl;
    public AudioClip run;
    public AudioClip die;
    AudioSource source;
    bool start;
    bool sword;
    bool killed;

    Vector3 newCoordinates;
    public GameObject werewolf;
    public GameObject cable;
    bool firstCoordinates = true;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        // The Animator stays frozen until OpenDoor sets the speed to 3.
        animator.speed = 0;

        source = werewolf.GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            agent.SetDestination(dest.transform.position);
            // The werewolf is turned to face dest only when it is more than 7 units away.
            if (Vector3.Distance(dest.transform.position, agent.gameObject.transform.position) > 7)
            {
                agent.gameObject.transform.LookAt(dest.transform);
            }
        }

        if (killed)
        {
            animator.speed = 0;
            source.clip = die;
            source.loop = false;
            killed = true;
            start = false;

            // Runs once, placing and showing the cable and replaying the death clip at the start
            // of the sinking.
            if (firstCoordinates)
            {
                cable.transform.position = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.5f, transform.localPosition.z);
                cable.SetActive(true);
                source.Play();

                newCoordinates = transform.position;
                firstCoordinates = false;
            }

            Vector3 newPosition;
            newPosition.x = newCoordinates.x;
            // The drop is per frame, not per second. For example, starting at y 40 the werewolf
            // falls below 36 after 81 frames.
            newPosition.y = newCoordinates.y - 0.05f;
            newPosition.z = newCoordinates.z;
            transform.position = newPosition;
            newCoordinates = transform.position;
            
                if (transform.position.y < 36)
                {
                    // Clearing killed stops the sinking branch alongside the destroy.
                    setKilled(false);
                    Destroy(werewolf);
                }

        }
    }

    void OnMouseDown()
    {
        RaycastHit hit;

        // Casts a 100-unit ray through the mouse, and the hit object must be named exactly
        // "Werewolf".
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100.0f) )
        {
            if (hit.transform.gameObject.name.Equals("Werewolf") && sword)
            {
                animator.speed = 0;
                source.clip = die;
                source.loop = false;
                source.Play();
                killed = true;
                start = false;
            }
        }
    }

    public void OpenDoor()
    {
        source.PlayOneShot(howl);
        source.clip = run;
        source.loop = true;
        source.Play();
        animator.speed = 3;

        GameObject destination = GameObject.Find("Werewolf_dest");
        agent.SetDestination(destination.transform.position);
    }
    public void atFirstPerson()
    {
        start = true;
    }
    public void setSword(bool isActive)
    {
        sword = isActive;
    }
    public void setKilled(bool kill)
    {
        killed = kill;
    }
}
