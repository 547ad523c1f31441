/*
 * Steers this object toward targetObject each frame, turning its heading gradually and moving
 * forward at a constant speed. It stops moving once targetObject is null or destroyed.
 */
using UnityEngine;

public class Seeker : MonoBehaviour {
	
	public GameObject targetObject;

	public float speed = 15f;
	public float radius = 15f;
	public float seekPrecision = 15f;
	public float noise = 15f;
	private Vector3 dir;
	private float spawnTime;
	
	// Use this for initialization
	void Start () {
		dir = transform.forward;
		spawnTime = Time.time;
		
		sideBias = Mathf.Sin(Time.time * 5f);
	}
	
	private float sideBias;
	private Vector3 targetPos;
	private Vector3 targetDir;
	private float targetDist;
	
	// Update is called once per frame
	void Update () {
		if (targetObject) {
			targetPos = targetObject.transform.position;
			
			// Sways the aim point sideways by up to half of noise over a 2 s PingPong cycle; noise
			// 15 gives ±7.5 units.
			targetPos += transform.right * (Mathf.PingPong(Time.time, 1f) - .5f) * noise;
			
			targetDir = targetPos - transform.position;
			targetDist = targetDir.magnitude;
			targetDir/=targetDist;
			
			//move the velocity towards target dir
			dir = Vector3.Slerp(dir, targetDir, Time.deltaTime * seekPrecision);
			
			transform.rotation = Quaternion.LookRotation(dir);
			
			transform.position += dir * speed * Time.deltaTime;
		}
	}
}
