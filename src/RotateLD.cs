using UnityEngine;

public class RotateLD : MonoBehaviour
{   
    public float rotationSpeedLD = 100f;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, rotationSpeedLD, 0) * Time.deltaTime);
    }

    
}
