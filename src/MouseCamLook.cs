/*
 * Smoothed mouse look: pitch rotates this transform and yaw rotates its parent, which Start
 * assigns to character over any Inspector value.
 */
using UnityEngine;

public class MouseCamLook : MonoBehaviour {

	[SerializeField]
	public float sensitivity = 5.0f;
	[SerializeField]
	public float smoothing = 2.0f;
	public GameObject character;
	private Vector2 mouseLook;
	private Vector2 smoothV;

	void Start() {
		character = transform.parent.gameObject;
	}

	void Update() {
		Vector2 mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));
		mouseDelta = Vector2.Scale(mouseDelta, new Vector2(sensitivity * smoothing, sensitivity * smoothing));

		// With the default smoothing of 2, each axis moves halfway toward the new delta per frame,
		// and the pitch is clamped to straight up or down.
		smoothV.x = Mathf.Lerp(smoothV.x, mouseDelta.x, 1f / smoothing);
		smoothV.y = Mathf.Lerp(smoothV.y, mouseDelta.y, 1f / smoothing);
		mouseLook += smoothV;
		mouseLook.y = Mathf.Clamp(mouseLook.y, -90f, 90f);

		transform.localRotation = Quaternion.AngleAxis(-mouseLook.y, Vector3.right);
		character.transform.localRotation = Quaternion.AngleAxis(mouseLook.x, character.transform.up);
	}
}
