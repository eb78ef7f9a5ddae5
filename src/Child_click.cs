/*
 * Forwards clicks to the Parent_click component on the object named Parent_button, found in Start.
 */
using UnityEngine;

public class Child_click : MonoBehaviour {
    public Parent_click parent;

    // Start is called before the first frame update
    void Start()
    {
        parent = GameObject.Find("Parent_button").GetComponent<Parent_click>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseDown(){
        RaycastHit hitinfo;
        if(Input.GetMouseButtonDown(0)){
            // Raycasts up to 100 units through the pointer and passes the first hit's name and
            // AudioSource, null if absent, to the parent.
            if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hitinfo, 100.0f)){
                string clickedObject = hitinfo.transform.gameObject.name;
                parent.OnChildClick(clickedObject, hitinfo.transform.gameObject.GetComponent<AudioSource>());
                
                }
            }
        }
}
