/*
 * When an enemy whose traveled value exceeds 10 reaches this trigger, removes it and drops a
 * missile onto a randomly picked child of the Towers object. With no towers left, it logs Game
 * Over and activates the game-over object instead.
 */
using UnityEngine;

public class EnemyEscape : MonoBehaviour 
{
	[SerializeField] public Transform missilePrefab;

	private GameObject towers;
	private Transform currentTower;
	private Transform enemy;
	private Log log;
	public Transform gameOver;
	
	private void Start () 
	{
		towers = GameObject.Find("Towers");
		
		log = GameObject.Find("Log").transform.GetComponent<Log>();
	}
	
	private void OnTriggerEnter(Collider other)
	{
		enemy = other.transform;
		EnemyHealth enemyHealth = enemy.GetComponent<EnemyHealth>();
		
		if (enemyHealth.traveled > 10)
			ShootMissile();
	}
	
	private void ShootMissile()
	{
		Destroy(enemy.gameObject);
		
		int towersToTarget  = towers.transform.childCount;
		if (towersToTarget <= 0)
			GameOver();
		else {
			// Random.value can return 1, so the index is capped at the last tower.
			int index = Mathf.Min(Mathf.FloorToInt((Random.value * towersToTarget)), towersToTarget - 1);
			// Logged as 1-based, so index 0 shows as Tower: 1.
			log.AddText("\nMissile aiming at Tower: " + (index + 1));
			currentTower = towers.transform.GetChild(index);
			
			// fire missile
			Transform missile = Instantiate(missilePrefab, currentTower.position + Vector3.up * 80, Quaternion.AngleAxis(90, Vector3.right)) as Transform;
			MissileAim missileAim = missile.GetComponent<MissileAim>();
			missileAim.TargetTower(currentTower);
		}
	}
	
	private void GameOver()
	{
		log.AddText("\nGame Over!");
		gameOver.gameObject.SetActive(true);
	}
}
