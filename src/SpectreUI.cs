/*
 * Shows timed hint lines on this object's UI Text. Each coroutine sets the text, enables the
 * Animator and plays "TextAppear", then waits and disables the Animator. SpectreBehaviour,
 * SpectreStartCollision and TextCheckpoints start them with StartCoroutine. All of them share one
 * Text and one Animator, so the last text written wins and any coroutine's closing step disables
 * the animator for every hint. Start must run before any hint, because it caches both components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpectreUI : MonoBehaviour
{
    Text text;
    public SpectreStartCollision spectreCollisionScript;
    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
        text = GetComponent<Text>();
        // Every hint is shown in yellow.
        text.color = new Color(1f, 1f, 0f);
    }

    /// <summary>
    /// Sets no text, so it shows whatever the Text component already holds.
    /// </summary>
    public IEnumerator SpectreBegin()
    {
        animator.Play("TextAppear");
        yield return new WaitForSeconds(4);
        animator.enabled = false;
    }

    /// <summary>
    /// Starts after a one-second delay on the first chase frame. It runs the appear animation at
    /// double speed and restores speed 1 at the end, so later hints play at the normal pace.
    /// </summary>
    public IEnumerator WaterHint()
    {
        yield return new WaitForSeconds(1);
        text.text = "The sound is hurting him!";
        animator.enabled = true;
        animator.speed = 2;
        animator.Play("TextAppear");
        yield return new WaitForSeconds(2);
        text.text = "I should be quiet in water!";
        yield return new WaitForSeconds(2);
        animator.enabled = false;
        animator.speed = 1;
    }

    public IEnumerator RockHint()
    {
            text.text = "He appears to be attached to the lake...";
            animator.enabled = true;
            animator.Play("TextAppear");
            yield return new WaitForSeconds(4);
            text.text = "...I could use this rock to annoy him.";
            yield return new WaitForSeconds(4);
            animator.enabled = false;
    }

    public IEnumerator ItemHint()
    {
        text.text = "He may be guarding the item on that temple...";
        animator.enabled = true;
        animator.Play("TextAppear");
        yield return new WaitForSeconds(4);
        animator.enabled = false;
    }

    public IEnumerator BoulderSound()
    {
        yield return new WaitForSeconds(4);
        text.text = "That sound sounds like boulders collapsing...";
        animator.enabled = true;
        animator.Play("TextAppear");
        yield return new WaitForSeconds(4);
        text.text = "...it seems to be coming from the end of the lake.";
        yield return new WaitForSeconds(4);
        animator.enabled = false;
    }

    public IEnumerator BoulderDiscovery()
    {
        text.text = "His temple seems to be weakening...";
        animator.enabled = true;
        animator.Play("TextAppear");
        yield return new WaitForSeconds(4);
        text.text = "...I should find more rocks.";
        yield return new WaitForSeconds(4);
        animator.enabled = false;
    }

    public IEnumerator BoulderHint()
    {
        text.text = "That boulder up there could make a lot of noise...";
        animator.enabled = true;
        animator.Play("TextAppear");
        yield return new WaitForSeconds(4);
        text.text = "...if it touches the water.";
        yield return new WaitForSeconds(4);
        animator.enabled = false;
    }

    public IEnumerator BoulderThrow()
    {
        text.text = "I should lure him here and push the boulder...";
        animator.enabled = true;
        animator.Play("TextAppear");
        yield return new WaitForSeconds(4);
        text.text = "...the sound should hurt him.";
        yield return new WaitForSeconds(4);
        animator.enabled = false;
    }

    /// <summary>
    /// Started by HurtSpectre when health reaches -1.
    /// </summary>
    public IEnumerator LureSpectre()
    {
        text.text = "Nothing is happening...";
        animator.enabled = true;
        animator.Play("TextAppear");
        yield return new WaitForSeconds(4);
        text.text = "...I should seek a new way to defeat him now.";
        yield return new WaitForSeconds(4);
        animator.enabled = false;
    }

    /// <summary>
    /// Shown when E is pressed in the throw zone before endSpectre is true.
    /// </summary>
    public IEnumerator WaitSpectre()
    {
        text.text = "Wait for Spectre before pushing the boulder...";
        animator.enabled = true;
        animator.Play("TextAppear");
        yield return new WaitForSeconds(4);
        animator.enabled = false;
    }


    /// <summary>
    /// Waits 5 seconds before its first line.
    /// </summary>
    public IEnumerator DefeatSpectre()
    {
        yield return new WaitForSeconds(5);
        text.text = "It worked, his spell is broken...";
        animator.enabled = true;
        animator.Play("TextAppear");
        yield return new WaitForSeconds(4);
        text.text = "...I should take the item on his temple.";
        yield return new WaitForSeconds(4);
        animator.enabled = false;
    }
}
