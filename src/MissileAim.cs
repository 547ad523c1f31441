/*
 * Moves the missile straight down at speed units per second. Below height 5 it damages the tower
 * given to TargetTower, if any, spawns an explosion removed after 3 seconds and destroys itself.
 */
using UnityEngine;

public class MissileAim : MonoBehaviour {
	[SerializeField] public Transform explotionPrefab;
	[SerializeField] public float damage = 20;
	[SerializeField] public float speed = 100;
	private Transform currentTower;
	private Vector3 pos;
	
	void Update () {
		// The check runs before the move, so the explosion comes one frame after crossing height
		// 5.
		if (transform.position.y < 5) {
			Explode ();
		}
		pos = transform.position - Vector3.up * speed * Time.deltaTime;
		transform.position = pos;
	}
	
	public void TargetTower (Transform newTower) {
		currentTower = newTower;
	}
	
	private void Explode () {
		if (currentTower != null) {
			TurretAim turretAim = currentTower.GetComponent<TurretAim>();
			turretAim.TakeDamage (damage, transform);
		}
		Transform explosion = Instantiate (explotionPrefab, transform.position, transform.rotation) as Transform;
		Destroy (explosion.gameObject, 3);
		Destroy (gameObject);
	}
}
