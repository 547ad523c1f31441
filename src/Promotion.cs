/*
 * Spawns a tinted level-up globe above a tower and plays this object's audio.
 */
using UnityEngine;

public class Promotion: MonoBehaviour {

	public Transform promotionPrefab;

	public void Promote(Transform currentTower, Color color) {

		Transform globe;
		Quaternion tiltRotation = Quaternion.AngleAxis(90f, Vector3.right);
		// Random.value*8-4 spans -4..4, halved to at most 2 units sideways; 0.75 gives 1 unit
		// left.
		Vector3 spawnOffset = Vector3.up * 4 + Vector3.left * 0.5f * 
						(Random.value * 8f - 4 );

		globe = Instantiate(promotionPrefab, currentTower.position + spawnOffset, 
							currentTower.rotation * tiltRotation) as Transform;
		globe.parent = currentTower;


		LevelUp levelUp = globe.GetComponent<LevelUp>();
		levelUp.Coloring(color);

		audio.Play();
	}
}
