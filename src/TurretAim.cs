/*
 * Runs one tower: each frame it picks an enemy, turns toward it and fires, spending ammo and
 * reloading when it runs dry. Update counts down any build time, then the reload, then asks
 * FindTarget, which keeps a player-picked enemy while it stays selected and in range and otherwise
 * scores every live child of Enemies by targetingType. Fire rolls damage and crit, then hands them
 * to a spawned projectile, splashes the enemies near the target, or hits the target alone. Hits
 * feed AddXp, which raises the flag Upgrade needs before it spends Bank credits. Awake must find
 * the Range child and the AmmoBar before Start uses them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// A tower: picks an enemy in range by its targeting type, turns to it and fires; gains xp, levels
// up, takes damage, carries modules. Needs a "Range" child and an AmmoBar among its children.
public class TurretAim : MonoBehaviour {

	public TowerType towerType;
	public TargetingType targetingType;
	public Transform turret;			// the part that turns; the tower itself when empty
	public Transform projectilePrefab;	// carries FindEnemy and SeekerMissile; empty = hits at once

	public int price = 100;
	/// <summary>
	/// Starts at 0. SwitchEnable sets it to price on the first call, and each Upgrade adds the cost
	/// it paid.
	/// </summary>
	public float currentValue;
	public float health = 100;
	public float damageTaken;

	public float minDamage = 5;
	public float maxDamage = 10;
	public float minFireSpeed = 1;
	public float maxFireSpeed = 2;
	public float minRotationSpeed = 90;
	public float maxRotationSpeed = 180;
	public float critChance = 0.1f;
	public float critMultiplier = 2;
	public float minRange = 0;
	public float maxRange = 15;
	public int maxAmmo = 10;
	public int currentAmmo;
	public float minReloadTime = 2;
	public float maxReloadTime = 3;
	/// <summary>
	/// True from the shot that empties the ammo until reloadTimer runs out. Update fires only while
	/// it is false.
	/// </summary>
	public bool reload;

	public bool aoe;
	public float aoeRange = 3;
	public bool hasSlow;
	public float slowDegrade = 0.5f;
	public float slowDuration = 2;
	public bool hasDot;
	public float dotDuration = 1;
	public int dotTicks = 5;
	public bool hasStackingDot;
	public Transform dotPrefab;

	public int level = 1;
	public float xp;
	public float xpFirstLvl = 100;
	public float xpMultiplier = 1.5f;
	public float costFirstLvl = 50;
	public float costMultiplier = 1.5f;
	/// <summary>
	/// Set by AddXp once xp reaches the next threshold. Upgrade needs it and clears it.
	/// </summary>
	public bool levelupWarning;
	public int kills;

	public float moveTime;
	public float moveCost;
	public float buildTime = 3;
	public float upgradeTime;
	public float powerUsage;

	public LootType[] lootType = new LootType[0];
	public int maxLoot = 3;

	public bool selected;
	public int zone;
	public bool onVehicle;
	public int towerID;

	private bool on;
	private bool building;
	private float buildTimer;
	private float fireTimer;
	private float reloadTimer;
	private Transform target;
	private Transform selectedEnemy;
	private Transform enemies;
	private Bank bank;
	private BuildArea buildArea;
	private AmmoBar ammoBar;
	private GameObject range;

	void Awake () {
		if (!turret) {
			turret = transform;
		}
		range = transform.Find ("Range").gameObject;
		ammoBar = GetComponentInChildren<AmmoBar> ();
		currentAmmo = maxAmmo;
	}

	void Start () {
		enemies = GameObject.Find ("Enemies").transform;
		bank = GameObject.Find ("Bank").GetComponent<Bank> ();
		ammoBar.SetAmmo (currentAmmo, maxAmmo);
	}

	// true switches the tower on; false keeps it off while it is built, then switches it on.
	// A tower is worth its price from here on: a tower still held has cost nothing yet.
	public void SwitchEnable (bool enable) {
		if (currentValue == 0) {
			currentValue = price;
		}
		on = enable;
		building = !enable;
		buildTimer = buildTime;
		// The range marker shows only while the tower is selected.
		range.SetActive (selected);
	}

	void Update () {
		// A tower being built counts down buildTime, then switches itself on and may act in that
		// same frame.
		if (building) {
			buildTimer -= Time.deltaTime;
			if (buildTimer <= 0) {
				building = false;
				on = true;
			}
		}
		if (!on) {
			return;
		}
		if (reload) {
			reloadTimer -= Time.deltaTime;
			if (reloadTimer <= 0) {
				reload = false;
				currentAmmo = maxAmmo;
				ammoBar.SetAmmo (currentAmmo, maxAmmo);
			}
		}
		// fireTimer keeps falling while there is no target, so the first shot at a new target can
		// come at once.
		fireTimer -= Time.deltaTime;
		target = FindTarget ();
		if (!target) {
			return;
		}
		Vector3 dir = target.position - turret.position;
		// Flattened to the ground plane so the turret only yaws. A new turn speed is drawn every
		// frame: 90 to 180 degrees a second over a 0.02 s step turns it 1.8 to 3.6 degrees.
		dir.y = 0;
		turret.rotation = Quaternion.RotateTowards (turret.rotation, Quaternion.LookRotation (dir), Random.Range (minRotationSpeed, maxRotationSpeed) * Time.deltaTime);
		// The shot does not wait for the turret to face its target.
		if (fireTimer <= 0 && !reload) {
			// The rate is drawn anew for each shot: a speed of 1.6 gives 0.625 s until the next
			// one.
			fireTimer = 1 / Random.Range (minFireSpeed, maxFireSpeed);
			Fire ();
		}
	}

	private bool InRange (Transform enemy) {
		float d = Vector3.Distance (transform.position, enemy.position);
		// Inclusive at both ends, and measured from the tower's own position, not the turret's.
		return d >= minRange && d <= maxRange;
	}

	// The selected enemy while it is in range, else the best live enemy in range by targetingType.
	private Transform FindTarget () {
		// The selected enemy must still carry the EnemySelected tag and still be a child of
		// Enemies. Its health is not checked here.
		if (selectedEnemy && selectedEnemy.tag == "EnemySelected" && selectedEnemy.parent == enemies && InRange (selectedEnemy)) {
			return selectedEnemy;
		}
		Transform best = null;
		// The !best test lets the first live enemy in range win even when its score is below 0,
		// since most scores are negated.
		float bestScore = 0;
		foreach (Transform enemy in enemies) {
			// Every child of Enemies needs an EnemyHealth.
			EnemyHealth h = enemy.GetComponent<EnemyHealth> ();
			if (h.currentHealth > 0 && InRange (enemy)) {
				float score = Score (h, Vector3.Distance (transform.position, enemy.position));
				// Ties keep the earlier child, because only a strictly higher score replaces it.
				if (!best || score > bestScore) {
					best = enemy;
					bestScore = score;
				}
			}
		}
		return best;
	}

	private float Score (EnemyHealth h, float distance) {
		switch (targetingType) {
		case TargetingType.Fastest: return h.speed;
		case TargetingType.Slowest: return -h.speed;
		case TargetingType.Strongest: return h.currentHealth;
		case TargetingType.Weakest: return -h.currentHealth;
		case TargetingType.Longest: return h.traveled;
		case TargetingType.Shortest: return -h.traveled;
		}
		// Closest, and any value not listed above, scores minus the distance, so the nearest enemy
		// ranks highest. Each negated case likewise ranks low values first.
		return -distance;
	}

	private void Fire () {
		currentAmmo --;
		// The shot that uses the last round still fires, and the reload starts right away.
		if (currentAmmo <= 0) {
			reload = true;
			reloadTimer = Random.Range (minReloadTime, maxReloadTime);
		}
		ammoBar.SetAmmo (currentAmmo, maxAmmo);
		float damage = Random.Range (minDamage, maxDamage);
		// With critChance 0.1, about one shot in ten is a crit. CalcDPS uses the same odds.
		bool crit = Random.value < critChance;
		if (crit) {
			damage *= critMultiplier;
		}
		if (projectilePrefab) {
			// Hit is not called on this path. The projectile instead gets the damage, the splash
			// settings, this tower as source and the target.
			Transform p = Instantiate (projectilePrefab, turret.position, turret.rotation) as Transform;
			FindEnemy findEnemy = p.GetComponentInChildren<FindEnemy> ();
			findEnemy.damage = damage;
			findEnemy.aoe = aoe;
			findEnemy.aoeRange = aoeRange;
			findEnemy.source = transform;
			findEnemy.target = target;
			p.GetComponentInChildren<SeekerMissile> ().targetObject = target.gameObject;
		} else if (aoe) {
			// Targets are gathered before any is hit, so the walk over Enemies ends before damage
			// is dealt. Enemies at 0 health within aoeRange are gathered too.
			List<Transform> hits = new List<Transform> ();
			foreach (Transform enemy in enemies) {
				if (Vector3.Distance (enemy.position, target.position) <= aoeRange) {
					hits.Add (enemy);
				}
			}
			foreach (Transform enemy in hits) {
				Hit (enemy, damage, crit);
			}
		} else {
			Hit (target, damage, crit);
		}
	}

	private void Hit (Transform enemy, float damage, bool crit) {
		EnemyHealth h = enemy.GetComponent<EnemyHealth> ();
		// Xp is the damage capped at the enemy's health before the hit: 30 damage on an enemy with
		// 12 health gives 12 xp.
		AddXp (Mathf.Min (h.currentHealth, damage));
		// A true result from TakeDamage adds a kill. Otherwise slow and damage over time are
		// applied only while the enemy has health left.
		if (h.TakeDamage (damage, crit, transform)) {
			kills ++;
		} else if (h.currentHealth > 0) {
			if (hasSlow) {
				h.Slow (slowDegrade, slowDuration);
				h.AddEffect (EffectType.Slow, slowDuration);
			}
			if (hasDot) {
				h.Dot (dotPrefab, damage * dotDuration, dotDuration, dotTicks, hasStackingDot, this);
				h.AddEffect (EffectType.Dot, dotDuration);
			}
		}
	}

	// Average damage (crits counted) times average shots a second.
	public float CalcDPS () {
		// With the defaults: 7.5 average damage × (1 + 0.1 × 1) = 8.25, times 1.5 shots a second,
		// gives 12.375. Reload and range are not counted.
		return (minDamage + maxDamage) / 2 * (1 + critChance * (critMultiplier - 1)) * (minFireSpeed + maxFireSpeed) / 2;
	}

	public void AddXp (float amount) {
		xp += amount;
		// The next threshold is xpFirstLvl × level × xpMultiplier: 150 at level 1 and 300 at level
		// 2 with the defaults. Xp beyond it is kept.
		if (xp >= xpFirstLvl * level * xpMultiplier) {
			levelupWarning = true;
		}
	}

	// Stat is Damage, Speed, Range, Critical or Random; needs the level-up flag and the credits.
	public void Upgrade (string stat) {
		// Cost grows the same way: 75 credits at level 1 and 150 at level 2. Without the flag or
		// enough credits, nothing changes.
		float cost = costFirstLvl * level * costMultiplier;
		if (!levelupWarning || bank.credits < cost) {
			return;
		}
		bank.credits -= cost;
		// Only the threshold is taken off, so leftover xp carries over. It raises the flag again
		// only at the next AddXp.
		xp -= xpFirstLvl * level * xpMultiplier;
		level ++;
		if (stat == "Random") {
			// Random.value can be exactly 1, which would floor to index 4; Min keeps the index at
			// 3.
			stat = new string[] {"Damage", "Speed", "Range", "Critical"}[Mathf.Min (Mathf.FloorToInt (Random.value * 4), 3)];
		}
		// Each upgrade multiplies one stat by 1 + xpMultiplier, which is 2.5 with the defaults, so
		// damage 5–10 becomes 12.5–25. Any other stat name still pays, levels up and promotes,
		// with white and no stat change.
		float bonus = 1 + xpMultiplier;
		Color color = Color.white;
		switch (stat) {
		case "Damage":
			minDamage *= bonus;
			maxDamage *= bonus;
			color = Color.red;
			break;
		case "Speed":
			minFireSpeed *= bonus;
			maxFireSpeed *= bonus;
			color = Color.yellow;
			break;
		case "Range":
			// Only the outer range grows.
			maxRange *= bonus;
			color = Color.green;
			break;
		case "Critical":
			critChance *= bonus;
			color = Color.blue;
			break;
		}
		currentValue += cost;
		levelupWarning = false;
		// Needs an object named Promotion in the scene.
		GameObject.Find ("Promotion").GetComponent<Promotion> ().Promote (transform, color);
	}

	public void Target (string type) {
		// The name must match a TargetingType exactly, case included, or Parse throws.
		targetingType = (TargetingType)System.Enum.Parse (typeof(TargetingType), type);
	}

	public void SelectedEnemy (Transform enemy) {
		selectedEnemy = enemy;
	}

	public void TakeDamage (float damage, Transform source) {
		damageTaken += damage;
		// damageTaken keeps adding up, and the tower is removed once the total reaches health (100
		// by default).
		if (damageTaken >= health) {
			DestroyTower ();
		}
	}

	public void Repair (bool byHand) {
		damageTaken = 0;
	}

	public void SetBuildArea (BuildArea area) {
		buildArea = area;
	}

	public void DestroyTower () {
		// The tower is reparented and its build area freed at once, so the spot can be built on
		// while the ruin still exists.
		transform.parent = GameObject.Find ("Destroyed Towers").transform;
		if (buildArea) {
			buildArea.available = true;
		}
		// The ruin lingers a moment, switched off, so that the camera sees where it went.
		gameObject.SetActive (false);
		Destroy (gameObject, 1);
	}

	public void Selected (bool isSelected) {
		selected = isSelected;
		// Selection is kept in three places at once: the flag, the tag and the range marker.
		gameObject.tag = isSelected ? "TowerSelected" : "Tower";
		range.SetActive (isSelected);
	}

	public bool AttachedToVehicle () {
		return onVehicle;
	}

	public bool AddLoot (LootType loot) {
		// Holds at most maxLoot modules (3 by default), and a full tower returns false. The array
		// is replaced by one a slot longer, so a reference to the old array does not see later
		// loot.
		if (lootType.Length >= maxLoot) {
			return false;
		}
		LootType[] fitted = new LootType[lootType.Length + 1];
		System.Array.Copy (lootType, fitted, lootType.Length);
		fitted[lootType.Length] = loot;
		lootType = fitted;
		return true;
	}
}
