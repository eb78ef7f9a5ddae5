/*
 * Empty component: Start and Update do nothing, so it has no effect.
 */
using UnityEngine;

public class EndCutscene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
