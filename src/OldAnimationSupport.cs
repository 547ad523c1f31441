/*
 * Sets the attached legacy Animation to loop when the scene starts.
 */
using UnityEngine;

public class OldAnimationSupport : MonoBehaviour {
	void Start () {
		transform.animation.wrapMode = WrapMode.Loop;
	}
}
