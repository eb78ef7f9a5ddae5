/*
 * Chases the player with a NavMeshAgent, re-targeting every frame while enabled; startChase
 * enables it, and startScream and Stomp play its sounds.
 */
using UnityEngine.AI;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    // Start is called before the first frame update
    public NavMeshAgent mob;
    public PlayerMovement player;
    public Animator wendigoAnimator;
    public AudioSource stomp;
    void Start()
    {

        mob = GetComponent<NavMeshAgent>();
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 dirToPlayer = transform.position - player.transform.position;
        // newPos works out to the player's position: an enemy at (0,0,0) and a player at (5,0,2)
        // give (5,0,2).
        Vector3 newPos = transform.position - dirToPlayer;

        mob.SetDestination (newPos);
        
}

    public void startChase(){

        this.enabled = true;
    }
    
    public void startScream()
    {
        GetComponent<AudioSource>().Play();
    }

    public void Stomp() {
        stomp.Play();
    }
}
