/*
 * Casts magic missiles when the MagicMissile button is pressed, at least 25 mana is banked and the
 * cooldown has passed. FindSelected picks the target, and each missile is then spawned under
 * Projectiles and aimed at it. Each cast costs 25 mana once, adds one leader xp and writes a
 * summary to the log.
 */
using UnityEngine;

public class MagicSpawner : MonoBehaviour {
	
	public Transform magicMissilePrefab;
	public float cooldown = 0.5f;
	
	Bank bank;
	float currentCooldown;
	Transform currentEnemy;
	
	EnemyHealth enemyHealth;
	
	bool foundSelected;
	
	GameObject enemies;
	Log log;
	
	float damage;
	string logText;

	
	Transform projectiles;
	
	
	
	
	float traveled;
	float bestTraveled;
	SeekerMissile seekerMissile;
	FindEnemy findEnemy;

	void Start () {
		bank = GameObject.Find("Bank").GetComponent<Bank>();
		enemies = GameObject.Find("Enemies");
		log = GameObject.Find("Log").GetComponent<Log>();
		projectiles = GameObject.Find("Projectiles").transform;
		
	}
	
	void Update () {

		if (CrossPlatformInput.GetButtonDown("MagicMissile") && bank.mana >= 25 && currentCooldown > cooldown){
			foundSelected = FindSelected();
			if (foundSelected){
				// Level 0 or 1 gives 1 missile, 2 or 3 give 2, one more every two levels up to a cap
				// of 5.
				int missiles = Mathf.CeilToInt((bank.wisardLvl+1)/2f);
				if (missiles > 5){missiles = 5;}
				
				logText = string.Empty;
				
				for (int i = 0; i < missiles; i++){
					Transform magicMissile = Instantiate(magicMissilePrefab, transform.position, Random.rotation) as Transform;
					magicMissile.parent = projectiles;
					findEnemy = magicMissile.GetComponent<FindEnemy>();
					seekerMissile = magicMissile.GetComponent<SeekerMissile>();
					
					// Random.value * 3 floors to 0, 1 or 2 (capped, as Random.value can be 1), giving
					// 200, 300 or 400 damage.
					damage = 100 * (1 + Mathf.Min(Mathf.FloorToInt(Random.value * 3), 2) + 1);
					findEnemy.damage = damage;
					findEnemy.destroyTimer = 50;
					currentCooldown = 0;
					findEnemy.target = currentEnemy;
					seekerMissile.targetObject = currentEnemy.gameObject;
					
					
					logText += "\nMega Missile-"+(i+1)+": "+damage+" dam";
				}
				bank.mana -= 25;
				bank.wisardXp += 1;
				logText += "\nLeader xp: "+bank.wisardXp+"/"+bank.nextLvlXp;
				log.AddText(logText);
			}
		}
		// Counted up every frame so the cooldown runs out by itself; spawning a missile sets it
		// back to zero.
		currentCooldown += Time.deltaTime;
	}
	
	/// <summary>
	/// Returns at once with an enemy tagged EnemySelected; otherwise it picks the enemy that has
	/// traveled farthest. It returns false when there is no tagged enemy and none has traveled more
	/// than zero, which includes an empty Enemies list.
	/// </summary>
	bool FindSelected () {
		bestTraveled = 0;
		traveled = 0;
		
		
		foreach (Transform enemy in enemies.transform) {
			enemyHealth = enemy.GetComponent<EnemyHealth>();
			
			traveled = enemyHealth.traveled;
			
			
			
			if (enemy.tag == "EnemySelected"){
				// A tagged enemy wins even if an earlier enemy had traveled farther.
				currentEnemy = enemy;
				return true;
				
			}
			
				
			else if (traveled > bestTraveled){
				currentEnemy = enemy;
				bestTraveled = traveled;
				
			}
		}
		
		if (bestTraveled == 0){
			return false;
		}
		return true;
	}
}
