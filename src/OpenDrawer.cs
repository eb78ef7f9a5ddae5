using UnityEngine;

public class OpenDrawer : MonoBehaviour
{
    public Werewolf_Walk werewolf;
    private GameObject table;
    private Animation openDrawer;
    public GameObject sword;
    // Start is called before the first frame update
    void Start()
    {
        table = GameObject.FindWithTag("Table");
        openDrawer = table.GetComponent<Animation>();
        werewolf = GameObject.FindWithTag("Werewolf").GetComponent<Werewolf_Walk>();
    }

    // Update is called once per frame
    void Update()
    {
        

    }
    private void OnMouseDown()
    {
        if (Input.GetMouseButtonDown(0)) {

        
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        //Shoot ray from the camera position forwards. true/false and store hit details in 'hit'
        if (Physics.Raycast(ray, out hit, 100))
        {
            string goName = hit.transform.gameObject.name;
            if (goName.Equals("Drawer") || goName.Equals("table"))
            {
                
                    AudioSource sound = table.GetComponent<AudioSource>();
                    openDrawer.Play("OpenDrawer");
                    sound.Play(0);
                    sword.SetActive(true);
                    werewolf.setSword(true);
                    this.enabled = false;
                
            }
        }
        }
    }

    
}
