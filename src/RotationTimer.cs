/*
 * After a startTimer delay, turns a target (by default the parent) from its own rotation to this
 * object's rotation over endTimer seconds. It activates optional effects at the start and at the
 * end, then destroys this object 10 s later.
 */
using UnityEngine;

public class RotationTimer: MonoBehaviour {
	public float startTimer;
	public float endTimer;
	private Quaternion endRotation;
	public Transform startEffect;
	public Transform endEffect;
	public Transform targetToRotate;
	private Quaternion startRotation;
	
	private float currentTimer;
	private bool finished;
	private bool started;
	
	void Start() {
		if (!targetToRotate) {
			targetToRotate = transform.parent;
		}

		startRotation = targetToRotate.rotation;
		endRotation = transform.rotation;
	}
	
	void Update() {
		
		if (!finished) {
			
			currentTimer += Time.deltaTime;
			
			if (!started && currentTimer >= startTimer) {
				started = true;
				if (startEffect) {
					startEffect.gameObject.SetActive(true);
				}
				// Resetting the timer makes the Slerp fraction count from this moment: 1 s into a
				// 2 s endTimer is halfway.
				currentTimer = 0;
			} 
			
			if(started) {
				targetToRotate.rotation = Quaternion.Slerp(startRotation, endRotation, currentTimer/endTimer);

				
				if(currentTimer >= endTimer) {
					finished = true;
					if (endEffect) {
						endEffect.gameObject.SetActive(true);
					}
					//sets longer destruction to the smoke stuff
					Destroy(gameObject, 10);
				}
			}
		}
	}
}
