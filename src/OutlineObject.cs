/*
 * Highlights the object tagged Outline straight ahead of this transform. Each frame a forward ray
 * enables the Outline on a tagged hit, disabling the previous one if it differs; when the ray hits
 * something untagged or nothing, the stored object is un-highlighted and forgotten.
 */
using UnityEngine;

public class OutlineObject : MonoBehaviour
{
    public GameObject go;

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity))
        {
            if(hit.transform.gameObject.tag == "Outline")
            {
                if(go != null && go != hit.transform.gameObject)
                {
                    go.GetComponent<cakeslice.Outline>().enabled = false;
                }
                go = hit.transform.gameObject;
                go.GetComponent<cakeslice.Outline>().enabled = true;
            }
            else
            {
                if(go != null && go.tag == "Outline")
                {
                    go.GetComponent<cakeslice.Outline>().enabled = false;
                    go = null;
                }
            }
           
        }
        else if(go != null && go.tag == "Outline")
        {
            go.GetComponent<cakeslice.Outline>().enabled = false;
            go = null;
        }
    }
}
