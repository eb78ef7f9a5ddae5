/*
 * Plays four scripted rock collapses. Each collapse is a coroutine that the caller must start with
 * StartCoroutine. Start caches one shared AudioSource and one particle system, and every collapse
 * reuses them: it stops the sound, waits three seconds, plays the boulder's Animator state, moves
 * the dust emitter to that boulder and replays dust and sound. Boulders are looked up by object
 * name at each step, so a collapse only works while its named objects still exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BoulderCollapse : MonoBehaviour
{
    public SpectreUI spectreUI;
    private GameObject particleObject;
    private AudioSource boulderSource;
    private ParticleSystem particles;
    // Start is called before the first frame update
    void Start()
    {
        // The shared sound source sits on CollapseBoulder2, which FinalCollapse destroys, so
        // FinalCollapse has to run last.
        boulderSource = GameObject.Find("CollapseBoulder2").GetComponent<AudioSource>();
        particleObject = GameObject.Find("BoulderCollapseParticles");
        // This is the dust position for the first boulder, since FirstCollapse never moves the
        // emitter.
        particleObject.transform.localPosition = new Vector3(-3.93f, -1.93116f, 34.579987f);
        particles = particleObject.GetComponent<ParticleSystem>();

    }
    public IEnumerator FirstCollapse()
    {
        boulderSource.Stop();
        yield return new WaitForSeconds(3);
        GameObject.Find("CollapseBoulder1").GetComponent<Animator>().Play("Boulder1Collapse");
        particles.Play();
        boulderSource.Play();
        yield return new WaitForSeconds(3);
        // This coroutine runs on this component, so the SpectreUI coroutine stops if this object
        // is deactivated.
        StartCoroutine(spectreUI.BoulderSound());
        yield return new WaitForSeconds(5);
        // Timeline: the collapse comes at 3 s, the UI at 6 s and the boulder is removed 11 s after
        // the call.
        Destroy(GameObject.Find("CollapseBoulder1"));

            
    }
    public  IEnumerator SecondCollapse()
    {
        boulderSource.Stop();
        yield return new WaitForSeconds(3);
        GameObject.Find("CollapseBoulder2").GetComponent<Animator>().Play("Boulder2Collapse");
        particleObject.transform.localPosition = new Vector3(0.152f, -1.455f, 34.662f);
        particles.Play();
        boulderSource.Play();
        yield return new WaitForSeconds(3);
        StartCoroutine(spectreUI.BoulderDiscovery());
        yield return new WaitForSeconds(5);

    }
    public IEnumerator ThirdCollapse()
    {
        boulderSource.Stop();
        yield return new WaitForSeconds(3);
        GameObject.Find("CollapseBoulder3").GetComponent<Animator>().Play("Boulder3Collapse");
        particleObject.transform.localPosition = new Vector3(-1.845f, -1.245f, 36.458f);
        particles.Play();
        boulderSource.Play();
        yield return new WaitForSeconds(8);
        Destroy(GameObject.Find("CollapseBoulder3"));
    }
    public IEnumerator FinalCollapse()
    {
        boulderSource.Stop();
        yield return new WaitForSeconds(3);
        GameObject.Find("CollapseBoulder4").GetComponent<Animator>().Play("Boulder4Collapse");
        GameObject.Find("CollapseBoulder5").GetComponent<Animator>().Play("Boulder5Collapse");
        particleObject.transform.localPosition = new Vector3(-0.148f, -1.266f, 37.584f);
        particles.Play();
        boulderSource.Play();
        yield return new WaitForSeconds(10);
        Destroy(GameObject.Find("CollapseBoulder2"));
        Destroy(GameObject.Find("CollapseBoulder4"));
        Destroy(GameObject.Find("CollapseBoulder5"));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
