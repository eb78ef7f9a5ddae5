using UnityEngine;

public class SpectreRiseGround : MonoBehaviour
{
    public Animator animator;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void RiseGround()
    {
        animator.Play("RiseGround");
    }
    // Update is called once per frame
    void Update()
    {

    }
}
