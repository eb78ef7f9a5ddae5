/*
 * Drives the lake ghost every frame through a set of boolean flags. At rest it has a green tint,
 * slow frame swaps and random rest sounds. It turns red and chases when the player walks in water
 * without crouching, when a rock lure target is set, or for five seconds after HurtSpectre. A
 * chase that ends within 5 units of the player sets killPlayer, and the ghost then closes in at
 * double speed and calls DeathBySpectre once it is under 0.5 units away. Each hit lowers health,
 * triggers the next boulder collapse stage and later teleports the ghost to one of six fixed
 * points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpectreBehaviour : MonoBehaviour
{
    //Variables
    public List<GameObject> meshes;
    public GameObject player;
    public SpectreUI spectreUI;
    private PlayerMovement playerMovement;
    private AnimateGhost spectreAnim;
    private Animator spectreAnimator;
    public Transform sourceTransform;
    public AudioSource spectreRestSource;
    public AudioSource spectreAlertSource;
    public List<AudioClip> spectreRestSounds;
    public List<AudioClip> spectreAlertSounds;
    public List<AudioClip> spectreHurtSounds;
    public List<AudioClip> spectreKillSounds;
    public ParticleSystem spectreParticles;
    public DeathBySpectre deathBySpectre;
    /// <summary>
    /// Chase speed in units per second; the final kill run uses twice this value.
    /// </summary>
    public int speed;
    /// <summary>
    /// Starts at 4 in Start, and HurtSpectre maps the values 3, 2, 1 and 0 to collapse stages and
    /// -1 to a hint.
    /// </summary>
    private int health;
    /// <summary>
    /// playRest and playAlert form a pair, so the tint and animation switch runs once per change of
    /// mode rather than every frame. playAlert also gates the single kill sound.
    /// </summary>
    private bool playRest;
    private bool playAlert;
    public bool getRock;
    private bool dead;
    /// <summary>
    /// Lets the water hint start only on the first chase frame.
    /// </summary>
    private bool firstStepOnWater;
    private bool killPlayer;
    private bool endGame;
    public bool endSpectre;
    private BoulderCollapse boulderCollapse;
    /// <summary>
    /// Set by HurtAnim for five seconds, so the ghost chases the player whether or not they are in
    /// water or crouching.
    /// </summary>
    private bool moveTowardsPlayer;
    /// <summary>
    /// Local positions; HurtAnim assigns one of them to transform.localPosition.
    /// </summary>
    private List<Vector3> teleportLocations;

    //Method called when the game is first started
    void Start()
    {
        teleportLocations = new List<Vector3>();
        playerMovement = player.GetComponent<PlayerMovement>();
        sourceTransform = player.GetComponent<Transform>();
        spectreAnim = GetComponent<AnimateGhost>();
        spectreAnimator = GetComponent<Animator>();
        boulderCollapse = GameObject.Find("CollapsingBoulderContainer").GetComponent<BoulderCollapse>();
        playAlert = true;
        firstStepOnWater = true;
        endGame = false;
        moveTowardsPlayer = false;
        killPlayer = false;
        endSpectre = false;
        dead = false;
        playRest = false;
        getRock = false;
        health = 4;
        teleportLocations.Add(new Vector3(-2.49f, -0.33f, 1.67f));
        teleportLocations.Add(new Vector3(12.23f, -0.33f, -2.08f));
        teleportLocations.Add(new Vector3(10.6f, -0.33f, -19.14f));
        teleportLocations.Add(new Vector3(-0.19f, 0.19f, 22.93f));
        teleportLocations.Add(new Vector3(7.01f, -0.3f, 23.11f));
        teleportLocations.Add(new Vector3(-10.48f, -0.32f, -20.01f));
    }


    void Update()
    {
        //Makes sure the source transform follows the Player unless a thrown rock is still there
        if (!getRock || !sourceTransform)
        {
            getRock = false;
            sourceTransform = player.GetComponent<Transform>();
        }

       //Play sound and run towards player
       if ((!playerMovement.isCrouching && playerMovement.isInWater || getRock) && !dead && !killPlayer || moveTowardsPlayer && !killPlayer)
        {
            
            // framesBetweenSwap is 2 here, 1 while hurt or dying and 10 at rest.
            spectreAnim.framesBetweenSwap = 2;
            spectreRestSource.Stop();
            //Sound and animation
            if (playAlert)
            {
                foreach (GameObject mesh in meshes)
                {
                    // Integer Random.Range excludes its maximum, so red is 160–179/255, green is
                    // 0–19/255, blue is 0 and alpha is 0.725.
                    mesh.GetComponent<Renderer>().material.color = new Color(Random.Range(160, 180) / 255f, Random.Range(0, 20) / 255f, 0, 0.725f);
                }
                spectreAnimator.SetFloat("Direction", 1);
                // The rest branch starts this same state at normalized time 1 with Direction -1,
                // the mirror of this call.
                spectreAnimator.Play("Spectre_Alert", 0, 0f);
                playAlert = false;
                playRest = true;
            }
            // A clip is picked every frame but played only when the alert source is silent, so
            // alert sounds chain back to back. An empty list throws here, because Random.Range(0,
            // 0) returns 0.
            int rand = Random.Range(0, spectreAlertSounds.Count);
            AudioClip soundForPlay = spectreAlertSounds[rand];
            if (!spectreAlertSource.isPlaying)
            {
                spectreAlertSource.PlayOneShot(soundForPlay);
            }
            if (!killPlayer)
            {
                // During the post-hit chase the ghost targets the player directly, even if a lure
                // is set.
                if (moveTowardsPlayer)
                {
                    MoveTowardsPlayer(player.transform);
                }
                else
                    MoveTowardsPlayer(sourceTransform);
            }
            //UI
            if (firstStepOnWater)
            {
                StartCoroutine(spectreUI.WaterHint());
                firstStepOnWater = false;
            }
        }
        //Play the resting sound at random, and don't move if the Player doesn't step in the water
        else if (!spectreRestSource.isPlaying && !dead && !killPlayer)
        {
            
            spectreAnim.framesBetweenSwap = 10;
            spectreAlertSource.Stop();
            //Sound and animation
            if (playRest)
            {
                foreach (GameObject mesh in meshes)
                {
                    mesh.GetComponent<Renderer>().material.color = new Color(0.435f, 0.8f, 0.654f, 0.725f);
                }
                spectreAnimator.SetFloat("Direction", -1);
                spectreAnimator.Play("Spectre_Alert", 0, 1f);
                playRest = false;
                playAlert = true;
            }
            int rand = Random.Range(0, spectreRestSounds.Count);
            AudioClip soundForPlay = spectreRestSounds[rand];
            spectreRestSource.PlayOneShot(soundForPlay);
        }

        // Recomputed every frame, so endSpectre is true only while health is at or below 0 and the
        // local z is at least 28. TextCheckpoints reads it before allowing the boulder push.
        if (health <= 0 && transform.localPosition.z >= 28f)
        {
            endSpectre = true;
        }
        else
            endSpectre = false;

        //Kill the Player when he gets close
        if (killPlayer && !endGame)
        {
            spectreAlertSource.volume = 2.0f;
            int rand = Random.Range(0, spectreKillSounds.Count);
            
            // MoveTowardsPlayer set playAlert to true when it armed killPlayer, so exactly one
            // kill sound plays here.
            if (playAlert)
            {
                AudioClip soundForPlay = spectreKillSounds[rand];
                spectreAlertSource.PlayOneShot(soundForPlay);
                playAlert = false;
            }
            transform.LookAt(player.transform);
            Vector3 targetPosition = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z);
            // For example, speed 3 moves the ghost 6 units per second toward the player's full
            // position, height included.
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * 2 * Time.deltaTime);
            if (Vector3.Distance(transform.position, player.transform.position) < .5f)
            {
                deathBySpectre.KillPlayer();
                endGame = true;
            }
        }
    }
    //Function that lets Spectre follow the player
    public void MoveTowardsPlayer(Transform target)
    {
        // A missing or destroyed target makes the whole method do nothing.
        if (target)
        {
            transform.LookAt(target);
            // The ghost stops advancing once it is within 5 units.
            if (Vector3.Distance(transform.position, target.position) >= 5f)
            {
                Vector3 targetPosition = new Vector3();
                // The player is chased in full 3D. A lure is approached at the ghost's own height,
                // so the ghost stays level.
                if (target == player.GetComponent<Transform>())
                {
                    targetPosition = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z);
                }
                else
                {
                    targetPosition = new Vector3(target.position.x, transform.position.y, target.position.z);
                }
                transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
            }

            // Reaching a lure ends it and turns the ghost to the player; the next Update then
            // restores sourceTransform to the player.
            if (Vector3.Distance(transform.position, target.position) < 5f && target != player.GetComponent<Transform>())
            {
                getRock = false;
                transform.LookAt(player.GetComponent<Transform>());
            }
            // Coming within 5 units of the player arms the kill run in Update.
            if (Vector3.Distance(transform.position, target.position) < 5f && target == player.GetComponent<Transform>())
            {
                killPlayer = true;
                playAlert = true;
            }
        }
    }
    //Rock hits the Spectre
    public void HurtSpectre()
    {
        // Trace from 4: the first four hits give 3, 2, 1 and 0 and start the four collapses in
        // order. The fifth gives -1 and shows the LureSpectre hint. Later hits only play the hurt
        // sound and animation.
        health -= 1;
        //Do the boulder falls
        if (health == 3)
        {
            Debug.Log(health);
            StartCoroutine(boulderCollapse.FirstCollapse());
        }
        if (health == 2)
        {
            Debug.Log(health);
            StartCoroutine(boulderCollapse.SecondCollapse());
        }
        if (health == 1)
        {
            Debug.Log(health);
            StartCoroutine(boulderCollapse.ThirdCollapse());
        }
        if (health == 0)
        {
            Debug.Log(health);
            StartCoroutine(boulderCollapse.FinalCollapse());
        }
        if (health == -1)
        {
            Debug.Log(health);
            
            StartCoroutine(spectreUI.LureSpectre());
        }
        int rand = Random.Range(0, spectreHurtSounds.Count);
        AudioClip soundForPlay = spectreHurtSounds[rand];
        spectreAlertSource.PlayOneShot(soundForPlay);
        StartCoroutine(HurtAnim());
        
    }

    //Hit animation
    IEnumerator HurtAnim()
    {
        //Animation
        sourceTransform = player.GetComponent<Transform>();
        spectreAnim.framesBetweenSwap = 1;
        transform.LookAt(player.transform);
        foreach (GameObject mesh in meshes)
        {
            mesh.GetComponent<Renderer>().material.color = new Color(Random.Range(160, 180) / 255f, Random.Range(0, 20) / 255f, 0, 0.725f);
        }
        // Floater stays off for the five-second chase and is turned back on only after the
        // teleport.
        GetComponent<Floater>().enabled = false;
        moveTowardsPlayer = true;

        yield return new WaitForSeconds(5);
        // If the chase armed killPlayer, the ghost keeps its red tint and stays put for the kill
        // run.
        if (!killPlayer)
        {
            moveTowardsPlayer = false;
            foreach (GameObject mesh in meshes)
            {
                mesh.GetComponent<Renderer>().material.color = new Color(0.435f, 0.8f, 0.654f, 0.725f);
            }
            // The integer Random.Range excludes Count, so each of the six points can be picked.
            transform.localPosition = teleportLocations[Random.Range(0, teleportLocations.Count)];
            spectreAnim.framesBetweenSwap = 10;
            GetComponent<Floater>().enabled = true;
        }
    }

    //Final hit reaction
    public void KillSpectre()
    {
        // dead blocks the water/lure chase clause and the rest branch.
        dead = true;
        spectreRestSource.Stop();
        spectreAlertSource.Stop();
        int rand = Random.Range(0, spectreHurtSounds.Count);
        AudioClip soundForPlay = spectreHurtSounds[rand];
        spectreAlertSource.PlayOneShot(soundForPlay);
        // PlayOneShot layers clips, so the same hurt clip sounds three times stacked.
        spectreAlertSource.PlayOneShot(soundForPlay);
        StartCoroutine(KillAnim());
        spectreAnimator.SetFloat("Direction", 1);
        spectreAnimator.Play("Spectre_Death");
        spectreAlertSource.PlayOneShot(soundForPlay);
    }

    /// <summary>
    /// Applies a dark, nearly opaque tint and the fastest swap rate; the 3-second wait has nothing
    /// after it.
    /// </summary>
    IEnumerator KillAnim()
    {
        spectreAnim.framesBetweenSwap = 1;
        transform.LookAt(player.transform);
        foreach (GameObject mesh in meshes)
        {
            mesh.GetComponent<Renderer>().material.color = new Color(33f / 255f, 30f / 255f, 32f / 255f, 0.98f);
        }
        yield return new WaitForSeconds(3);
    }
}
