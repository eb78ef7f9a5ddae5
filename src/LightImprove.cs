/*
 * Sets this Light's shadow bias to setBias every frame, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LightImprove : MonoBehaviour
{
	public float setBias = -1.0f;
    void Update()
    {
		GetComponent<Light>().shadowBias = setBias;
    }
}
