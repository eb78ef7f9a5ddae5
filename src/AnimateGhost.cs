/*
 * Animates the ghost by showing its frames one at a time, moving on to the next frame every
 * framesBetweenSwap frames.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimateGhost : MonoBehaviour
{
    public List<GameObject> frames;
    public int framesBetweenSwap = 10;
    private int currentFrame;
    private int framesShown;

    // Update is called once per frame
    void Update()
    {
        framesShown++;
        if (framesShown >= framesBetweenSwap)
        {
            framesShown = 0;
            frames[currentFrame].SetActive(false);
            currentFrame = (currentFrame + 1) % frames.Count;
            frames[currentFrame].SetActive(true);
        }
    }
}
