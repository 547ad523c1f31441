//-----------------------------------------------------------------------------
// FindEnemy.cs
//-----------------------------------------------------------------------------

using UnityEngine;

/// <summary>
/// Steers nothing by itself: it picks targets and passes each one to the SeekerMissile on the same
/// object, applies damage on arrival and then removes itself.
/// </summary>
public class FindEnemy : MonoBehaviour
{
	public bool aoe;
	public float aoeRange;
	
	public float damage = 100f;
	private float distance;
	
	public float minDistance = 2.0f;
	public Transform target;
	private Bank bank;
	private GameObject[] enemies;
	private SeekerMissile seekerMissile;
	[SerializeField]
	public Transform destroyedPrefab;
	public float aoeDegrade = 0.5f;
	public float destroyTimer = 10f;
	public bool destroyParent = true;
	public Transform source;
	private float timer = 0;
	private Transform enemiesParent;
	private bool pause = false;

	/// <summary>
	/// Passes the flag on to the missile so both stop together; while paused, the lifetime timer
	/// also stops.
	/// </summary>
	public void TogglePause(bool p) {
		pause = p;
		seekerMissile.TogglePause(p);
	}

	void Awake() 
	{	
		// Objects named Bank and Enemies must exist in the scene when this wakes, or these lookups
		// fail.
		bank = GameObject.Find("Bank").transform.GetComponent<Bank>();
		enemiesParent = GameObject.Find("Enemies").transform;
		seekerMissile = transform.GetComponent<SeekerMissile>();
		// A target assigned before Awake is handed to the missile at once, before the first
		// retarget.
		if (target != null) {
			seekerMissile.targetObject = target.gameObject;
		}
	}
	
	void Update() 
	{
		if (!pause) {
			timer = timer + Time.deltaTime;
			if (timer > destroyTimer) SelfDestruct();
			
			// An enemy that has left the Enemies parent counts as gone and causes a retarget.
			if (target == null || target.parent != enemiesParent) FindNewTarget();
			if (target == null) return;
			distance = Vector3.Distance(transform.position, target.position);
			
			// On arrival the object snaps to the target, deals its hit and destroys itself in the
			// same frame.
			if (distance < minDistance) {
				transform.position = target.position;
				if (aoe) {
					AoeHit();
				} else {
					SingleHit();
				}
				SelfDestruct();
			}
		}
	}
	
	/// <summary>
	/// With no source, the wizard gains 1 XP per hit. Otherwise the turret gains XP equal to the
	/// damage capped at the enemy's remaining health, so 100 damage against 40 health gives 40 XP.
	/// </summary>
	void SingleHit() {
		EnemyHealth enemyHealth = target.GetComponent<EnemyHealth>();
		if (source == null) {
			bank.wisardXp = bank.wisardXp + 1;
			enemyHealth.TakeDamage(damage, false, transform);
		} else {
			TurretAim turretAim = source.GetComponent<TurretAim>();
			if (enemyHealth.currentHealth < damage) {
				turretAim.AddXp(enemyHealth.currentHealth);
			} else {
				turretAim.AddXp(damage);
			}
			enemyHealth.TakeDamage(damage, false, source);
		}
		
	}
	
	/// <summary>
	/// Damage falls off with distance: 100 damage, range 10 and degrade 0.5 at distance 4 gives 100
	/// - 40 * 0.5 = 80. At the edge it is 100 * (1 - degrade). Every object tagged Enemy is
	/// checked, whatever its parent.
	/// </summary>
	void AoeHit() {
		float xp = 0;
		float calculatedDamage = 0;
		int enemiesHit = 0;
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		EnemyHealth enemyHealth;
		foreach(GameObject go in enemies) 
		{
			distance = Vector3.Distance(transform.position, go.transform.position);
			if (distance < aoeRange) {
            	calculatedDamage = damage - ((damage * (distance/aoeRange)) * aoeDegrade); 
				enemyHealth = go.transform.GetComponent<EnemyHealth>();
				if (enemyHealth.currentHealth < calculatedDamage) {
					xp = xp + enemyHealth.currentHealth;
				} else {
					xp = xp + calculatedDamage;
				}
				if (source == null) {
					enemyHealth.TakeDamage(calculatedDamage, false, transform);
				} else {
					enemyHealth.TakeDamage(calculatedDamage, false, source);
				}
				enemiesHit = enemiesHit + 1;
        	}
		}
		// With no source, the wizard gets 1 XP per enemy hit. A turret source gets the summed XP
		// capped by health.
		if (source == null) {
			bank.wisardXp = bank.wisardXp + enemiesHit;
		} else {
			TurretAim turretAim = source.GetComponent<TurretAim>();
			turretAim.AddXp(xp);
		}
		
	}
	
	/// <summary>
	/// Picks the enemy under Enemies with the greatest traveled value, the one furthest along the
	/// path; enemies at 0 are never chosen, and with none left the target is dropped.
	/// </summary>
	void FindNewTarget() 
	{
		float bestTraveled = 0;
		float traveled = 0;
		target = null;
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		EnemyHealth enemyHealth;
		foreach(GameObject go in enemies) {
			enemyHealth = go.transform.GetComponent<EnemyHealth>();
			traveled = enemyHealth.traveled;
			if (traveled > bestTraveled && go.transform.parent == enemiesParent) {
				target = go.transform;
				bestTraveled = traveled;
			}
		}
		// When no enemy qualifies, the missile keeps whatever target it had before.
		if (target != null) {
			seekerMissile.targetObject = target.gameObject;
		}
	}
	
	void SelfDestruct() {
		// Spawns the destruction effect with a random rotation and removes it after five seconds.
		Transform destroyed = Instantiate(destroyedPrefab,transform.position, Random.rotation) as Transform;
		Destroy(destroyed.gameObject, 5.0f);
		// With destroyParent set, this object needs a parent, and destroying that parent also
		// takes this object with it.
		if (destroyParent) {
			Destroy(transform.parent.gameObject);
		} else {
			Destroy(gameObject);
		}
	}
}
