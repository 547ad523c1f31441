using UnityEngine;
using System.Collections;

/// <summary>
/// Moves towards targetObject at speed, turning as fast as seekPrecision allows. On a projectile
/// (with FindEnemy) the object itself flies; on an enemy it sits on a child and moves the parent.
/// </summary>
public class SeekerMissile : MonoBehaviour {
	public GameObject targetObject;
	public float speed = 15f;
	public float seekPrecision = 15f;
	public bool onGround = false;
	public float groundLevel = 0f;
	private bool pause = false;
	private Transform mover;
	private Vector3 dir;

	public void TogglePause (bool p) {
		pause = p;
	}

	void Start () {
		mover = GetComponent<FindEnemy> () || !transform.parent ? transform : transform.parent;
		dir = mover.forward;
	}

	void Update () {
		if (!pause && targetObject) {
			Vector3 targetDir = targetObject.transform.position - mover.position;
			if (onGround) {
				targetDir.y = 0;
			}
			dir = Vector3.Slerp (dir, targetDir.normalized, Time.deltaTime * seekPrecision);
			mover.rotation = Quaternion.LookRotation (dir);
			Vector3 pos = mover.position + dir * speed * Time.deltaTime;
			if (onGround) {
				pos.y = groundLevel;
			}
			mover.position = pos;
		}
	}
}
