/*
 * Turns the object toward random orientations, easing with Slerp each frame and picking new angles
 * whenever a cooldown runs out.
 */
using UnityEngine;

public class SimpleRotation : MonoBehaviour {

	public float smooth = 0.2f;
	public	float tiltAngle = 180f;
	public float newAngle = 10f;

	private float tiltAroundY;
	private float tiltAroundX;
	private float tiltAroundZ;
	private Quaternion target;
	private float coolDown;

	void Update () {
			if (coolDown <= 0f) {
				// Each axis gets an angle between -tiltAngle and tiltAngle.
				tiltAroundY = (1f - Random.value * 2f) * tiltAngle;
				tiltAroundX = (1f - Random.value * 2f) * tiltAngle;
				tiltAroundZ = (1f - Random.value * 2f) * tiltAngle;
				// With newAngle 10, the wait is between 5 and 15 seconds.
				coolDown = newAngle * Random.value + newAngle /2f;
			} else {
				coolDown -= Time.deltaTime;
			}
		
        target = Quaternion.Euler (tiltAroundX, tiltAroundY, tiltAroundZ);
		transform.rotation = Quaternion.Slerp (transform.rotation, target, Time.deltaTime * smooth);
	}
}
