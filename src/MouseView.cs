/*
 * Pans the main camera along xVector and yVector from the Horizontal and Vertical axes. Speed
 * ramps up while an axis is held and drops to zero on release.
 */
using UnityEngine;

public class MouseView : MonoBehaviour {
	private float currentSpeed;
	private bool inMotion;

	public float moveSpeed = 3;
	public Vector3 xVector = Vector3.right;
	public Vector3 yVector = Vector3.forward;

	void Update () {
		inMotion = false;
		if (Input.GetAxis("Horizontal") > 0) {
			inMotion = true;
			// The step scales with field of view. Example: fov 25 and moveSpeed 3 give (25 + 50) *
			// 3 / 75 = 3 times currentSpeed.
			Camera.main.transform.position += xVector * currentSpeed * (Camera.main.fieldOfView + 50) * moveSpeed / 75;
		} else if (Input.GetAxis("Horizontal") < 0) {
			inMotion = true;
			Camera.main.transform.position -= xVector * currentSpeed * (Camera.main.fieldOfView + 50) * moveSpeed / 75;
		}
		if (Input.GetAxis("Vertical") > 0) {
			inMotion = true;
			Camera.main.transform.position += yVector * currentSpeed * (Camera.main.fieldOfView + 50) * moveSpeed / 75;
		} else if (Input.GetAxis("Vertical") < 0) {
			inMotion = true;
			Camera.main.transform.position -= yVector * currentSpeed * (Camera.main.fieldOfView + 50) * moveSpeed / 75;
		}

		if (!inMotion) {
			currentSpeed = 0;
		} else {
			// Grows by deltaTime / 25 per frame until it reaches 0.075, which takes about 1.9
			// seconds of holding.
			if (currentSpeed < 0.075F){
				currentSpeed += Time.deltaTime / 25;
			}
		}
	}
}
