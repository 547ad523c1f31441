/*
 * Spawns soldiers around this object, one per soldier held by the bank up to soldierCap, and
 * parents them under Allies. OnEnable does nothing until Start sets spawn, so spawning first
 * happens at Start and repeats on each later re-enable.
 */
using UnityEngine;

public class SpawnAllies : MonoBehaviour {

	public Transform allyPrefab;
	public float randomFactor = 2f;
	public int soldierCap = 20;
	public float[] randomX;
	public float[] randomZ;

	private Transform allies;
	private AllyHealth allyHealth;
	private Bank bank;
	private int soldiers = 2;
	private bool spawn;
	private Vector3 rotationVector = new Vector3(0f,1f,0f);
	private float rotationOffset;

	void Awake () {
		allies = GameObject.Find ("Allies").transform;
		bank = GameObject.Find ("Bank").transform.GetComponent<Bank>();
	}

	void OnEnable () {
		if (spawn) {
			soldiers = bank.soldiers;
			if (soldiers > 0) {
				if (soldiers > soldierCap) {
					soldiers = soldierCap;
				}
				// The spread widens with the count: a factor of 2 with 10 soldiers becomes 3.
				randomFactor += randomFactor * soldiers /20;
				randomX = new float[soldiers];
				randomZ = new float[soldiers];
				for(int loop = 0; loop <= soldiers-1; loop++)
				{
					SpawnAlly(loop);
				}
			}
		}
	}

	void Start () {
		spawn = true;	
		OnEnable();
	}

	/// <summary>
	/// Rerolls the offset until CheckLocation accepts it, with each axis between -randomFactor and
	/// 0. Idle speed gets up to 5% extra and facing is random.
	/// </summary>
	void SpawnAlly (int i) {
		while (!CheckLocation(i)) {
			randomX[i] = Random.value * randomFactor - randomFactor;
			randomZ[i] = Random.value * randomFactor - randomFactor;
		}
		Vector3 randomPos = new Vector3(randomX[i],0,randomZ[i]);
		Transform newTransform = Instantiate (allyPrefab, transform.position + randomPos, allyPrefab.rotation) as Transform;
		newTransform.parent = allies;

		allyHealth = newTransform.GetComponent<AllyHealth>();
		allyHealth.idleAnimationSpeed = allyHealth.idleAnimationSpeed + Random.value * allyHealth.idleAnimationSpeed /20;
		rotationOffset = Random.value * 360f;
		newTransform.rotation = newTransform.rotation * Quaternion.AngleAxis(rotationOffset, rotationVector);
	}

	/// <summary>
	/// Rejects a spot within 0.5 on both x and z of any earlier ally. The first ally always fits,
	/// so it stands at this object's position.
	/// </summary>
	bool CheckLocation (int i) {
		if (i > 0) {
			for(int loop = 0; loop <= i-1; loop++)
			{
				float diffX = randomX[i] - randomX[loop];
				float diffZ = randomZ[i] - randomZ[loop];
				if (diffX < 0.5f && diffX > -0.5f && diffZ < 0.5f && diffZ > -0.5f) {
					return false;
				}
			}
		}
		return true;
	}
}
