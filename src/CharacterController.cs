/*
 * Moves this object along its own axes from the Vertical and Horizontal inputs, at sprintSpeed
 * while Left Shift is held; Escape unlocks the cursor.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour {

	public float speed = 10.0f;
	public float sprintSpeed = 1000.0f;
	private float translation;
	private float straffe;

	void Start() {
		Cursor.lockState = CursorLockMode.Locked;
	}

	void Update() {

		float currentSpeed = 1.0f;

		if (Input.GetKey(KeyCode.LeftShift)){
			currentSpeed = sprintSpeed; 
		}
		else{
			currentSpeed = speed; 
		}

		translation = Input.GetAxis ("Vertical") * currentSpeed * Time.deltaTime;
		straffe = Input.GetAxis ("Horizontal") * currentSpeed * Time.deltaTime;

		transform.Translate (straffe, 0, translation);

		if (Input.GetKeyDown ("escape")) {
			Cursor.lockState = CursorLockMode.None;
		}
	}
}
