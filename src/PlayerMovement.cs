/*
 * First-person movement on a CharacterController, plus footstep and wading sounds. Each frame a
 * sphere at groundCheck samples ground contact, input moves the player along its own right and
 * forward axes, holding left Control crouches by shrinking the controller and slowing to 30
 * percent, and vertical velocity accumulates gravity and jumps in a second Move. Trigger callbacks
 * set isInWater and play splash clips while moving through the collider named Water.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public UnityEngine.CharacterController controller;

    public Transform groundCheck;
    public LayerMask groundmask;

    Vector3 velocity;
    bool isGrounded;

    public float crouchHeight;
    public float standingHeight;
    public float crouchMultiplier;

    public AudioSource steps;

    public AudioSource waterSource;

    public List<AudioClip> waterSounds;

    private MeshCollider waterCollider;

    public bool isCrouching;
    public bool isHiding;

    public bool isInWater;

    public float speed = 12f;
    public float gravity = -9.81f;
    public float jumpHeight = 3f;

    public float groundDistance = 0.4f;

    private void Start()
    {
        GameObject water = GameObject.Find("Water");

        waterCollider = water.GetComponent<MeshCollider>();


    }
    // Update is called once per frame
    void Update()
    {
       
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundmask);

        if(isGrounded && velocity.y < 0)
        {
            // A small downward pull instead of zero keeps the controller pressed onto the ground.
            velocity.y = -2f;
        }

        float x = Input.GetAxisRaw("Horizontal");
        float z = Input.GetAxisRaw("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;


        if(Input.GetKey(KeyCode.LeftControl))
        {
            isCrouching = true;
            controller.height = crouchHeight;
            move *= 0.3f;
        }
        else
        {
            isCrouching = false;
            controller.height = standingHeight;
        }
        

        if (isGrounded)
        {
           
          if(x != 0 || z!= 0)
            {
                if (!steps.isPlaying && !isCrouching)
                {
                    // Pan alternates between -0.3 and 0.3 on each new step, swaying footsteps left
                    // and right; a step starts only when the last one ends.
                    if(steps.panStereo == 0.3f)
                    {
                        steps.panStereo = -0.3f;
                    }else
                    {
                        steps.panStereo = 0.3f;
                    }
                    steps.Play();
                    


                }
            } 
        }

        controller.Move(move * speed * Time.deltaTime);
        if(Input.GetButtonDown("Jump") && isGrounded)
        {
            // Launch speed from v = sqrt(h * -2 * g): with 3 and -9.81 it is about 7.67 units per
            // second upward.
            velocity.y = Mathf.Sqrt(jumpHeight * -2f * gravity);
            
        }

        velocity.y += gravity * Time.deltaTime;

        controller.Move(velocity * Time.deltaTime);
        


    }

    private void OnTriggerStay(Collider collider)
    {
        float x = Input.GetAxisRaw("Horizontal");
        float z = Input.GetAxisRaw("Vertical");

        if (collider.name == "Water")
        {
            
            isInWater = true;

            if (!waterSource.isPlaying && (x != 0 || z != 0))
            {

                waterSource.volume = 0.7f;
                // Crouching quiets splashes to 0.1 from the normal 0.7.
                if (isCrouching)
                {
                    waterSource.volume = 0.1f;
                }

                if (waterSource.panStereo == 0.3f)
                {
                    waterSource.panStereo = -0.3f;
                }
                else
                {
                    waterSource.panStereo = 0.3f;
                }
                int index = Random.Range(0, waterSounds.Count);

                AudioClip clip = waterSounds[index];
                waterSource.PlayOneShot(clip);

            }
        }else
        {
            // Staying in any other trigger also clears the flag.
            isInWater = false;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.name == "Water")
        {
            isInWater = false;
        }
    }
}
