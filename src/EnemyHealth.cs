/*
 * Runs one enemy unit in a scene with towers, allies, waves and waypoints: its health and armour,
 * damage and healing, death, loot and rewards, plus optional behaviours such as minion spawning,
 * corpse eating, screaming buffs, resurrection and enraged attacks. Movement is handed to a child
 * SeekerMissile, and slows, stuns, screams and eating all work by changing that missile's speed or
 * target, or by switching it off. Awake snapshots inspector values and rolls random animation
 * variants. Init, called from Start, OnSpawned or the first FindNewTower, caches scene objects by
 * name and resets state, and Update then runs the per-frame handlers while not paused. OnDespawned
 * restores the snapshot so a pooled instance can be reused.
 */
using UnityEngine;
using System.Collections;

public class EnemyHealth : MonoBehaviour {
	[SerializeField]
	public Transform coinPrefab;

	[SerializeField]
	public Transform destroyedPrefab;

	[SerializeField]
	public Transform lootPrefab;

	[SerializeField]
	public Transform damageNumbersPrefab;

	[SerializeField]
	public Transform minionsPrefab;

	[SerializeField]
	public Transform loseArmourPrefab;

	[SerializeField]
	public Transform withArmour;

	[SerializeField]
	public Transform withoutArmour;

	[SerializeField]
	public Transform boostPrefab;

	[SerializeField]
	public Transform deathSoundPrefab;

	[SerializeField]
	public Transform deathSoundAltPrefab;

	/// <summary>
	/// While hasArmour is true, TakeDamage drains only currentArmour; health is untouched until
	/// DestroyArmour clears the flag.
	/// </summary>
	public float maxArmour = 10;
	public float maxHealth = 10;
	public bool hasArmour = false;
	public float currentArmour;
	public float currentHealth;
	public float speed = 5;
	public float walkAnimSpeed = 1;
	public float alternateAnimSpeed = 1;
	public float difficutlyRating = 1;
	/// <summary>
	/// Multiplies positive damage against both armour and health; healing is not scaled by it.
	/// </summary>
	public float damageReduction = 1;
	public int damageType = 1;

	public bool selected = false;
	public bool useAnimator = false;

	public string attackAnimation = "attack";
	public string attackAlternateAnimation = "Bite";
	public bool alternateDeath = false;
	public string dieAnimation = "die";
	public string dieAlternateAnimation = "DieFinal";
	public string walkAnimation = "walk";
	public string walkAlternateAnimation = "walk";
	public string runAnimation = "run";
	public string winAnimation = "idle";
	public string eatAnimation = "eat";
	public string roarAnimation = "roar";
	public string stunAnimation = "stun";
	public string raiseAnimation = "raise";
	public string startAnimation = "start";

	public bool alternateAttack = false;

	public float minDistance = 1;
	public float eatAnimSpeed = 4;

	/// <summary>
	/// Seconds after death at which HandleDead freezes the death animation. With the defaults the
	/// body starts sinking at 10 s (deadDuration / 1.5), loot drops near 14.9 s and the object is
	/// destroyed at 15 s.
	/// </summary>
	public float stopDeathAnimation = 11; 
	public float deadDuration = 15;
	/// <summary>
	/// Sinking rate: y drops by disappearSpeed * 20 / deadDuration per second, so the defaults give
	/// 0.1 * 20 / 15, about 0.13 units per second.
	/// </summary>
	public float disappearSpeed = 0.1f;

	public bool dead = false;
	/// <summary>
	/// liveMinions spawns a batch every liveMinionsTimer seconds while alive; spawnsMinions spawns
	/// minionsCount minions on death and also marks a live batch in progress; minionsEnrage sends
	/// each minion at a tower; minonHealthBoost splits this enemy's maxHealth among the minions.
	/// </summary>
	public bool liveMinions = false;
	public bool spawnsMinions = false;
	public bool minionsEnrage = true;
	public bool minonHealthBoost = false;
	public int minionsCount = 3;
	public float liveMinionsTimer = 10;
	
	/// <summary>
	/// An eater only turns aside for a corpse whose measured distance is within this range.
	/// </summary>
	public float smellDistance = 5; 
	public bool hasDot = false;

	public bool eater = false;
	public bool enrageAfterEat = false;
	public bool regenWhileEat = false;
	public bool spawnAfterEat = false;

	/// <summary>
	/// Speed multiplier applied while running to a corpse; Reset divides it back out.
	/// </summary>
	public float speedBeforeEat = 2;

	public bool hideHealthbar = false;
	public bool disableRandom = false;

	public bool screamer = false;
	public bool screamEarly = false;
	public float screamCooldown = 10;
	public float screamDuration = 2;
	public float screamRange = 15;
	/// <summary>
	/// Negative values heal, because TakeDamage treats negative damage as healing. screamSpeed is
	/// passed to Slow as the degrade, so -1 gives missile speed * (1 - (-1)), doubling it.
	/// </summary>
	public float screamHeal = -25;
	public float screamSpeed = -1;

	/// <summary>
	/// A resurrecter rises once after dying, with resurrectHealth times maxHealth and its speed
	/// multiplied by resurrectSpeed. The flag is cleared on rising, so the second death is final.
	/// </summary>
	public bool resurrecter = false;
	public bool resurrecterEnrage = false;
	public float resurrectDuration = 2;
	public float resurrectHealth = 1;
	public float resurrectSpeed = 1;

	public bool hasStartAnimation = false;
	public float startDuration = 4;

	/// <summary>
	/// Three parallel arrays indexed by the position of each EffectType value; Init rebuilds them.
	/// </summary>
	public EffectType[] effectedBy;
	public float[] effectDuration;
	public bool[] effected;

	public bool boss = false;
	public bool disintigrate = false;
	public float stray = 10;

	/// <summary>
	/// Accumulates speed * time. Once it passes 1000 * speed, meaning about 1000 seconds alive at
	/// an unchanged speed, the enemy is destroyed and its reward is paid out.
	/// </summary>
	public float traveled = 0;
	private Quaternion lookForward = Quaternion.LookRotation(Vector3.forward);
	private Quaternion lookMirrored = Quaternion.LookRotation(Vector3.back);
	private Quaternion lookZero = Quaternion.LookRotation(Vector3.zero);
	private Transform armourBarTransform;
	private HealthBar armourBar;
	private Transform healthBarTransform;
	private HealthBar healthBar;
	private Transform damageEffect;
	private float currentCooldown;
	/// <summary>
	/// Init sets this to minionsCount / (deadDuration / 2); with 3 minions and a deadDuration of 15
	/// that is 3 / 7.5 = 0.4 s between minions.
	/// </summary>
	private float minionCooldown = 1;
	private float attackCooldown = 2;
	private Bank bank;
	private SpawnEnemies spawnEnemies;
	private Transform towers;
	private Transform allies;
	private Transform corpses;
	private Transform enemies;
	private Transform lootParent;
	private Transform selectionEffect;
	private string logText;
	private SeekerMissile seekerMissile;
	public bool slowed = false;
	private float slowCooldown;
	private float currentSlowCooldown;
	public float currentSlowDegrade;
	private Transform destroyedEnemies;
	private Transform target;
	public bool enraged = false;
	private float distance;
	private Transform enragedEffect;
	private Transform ui;
	private float currentDeathCooldown;
	private bool animationStopped = false;
	private float originalSpeed = -1;
	private bool lootPlaced = false;
	private int currentMinion = 0;
	private float currentMinionCooldown = 0;
	private WaypointCircuit circuit;
	private int progressNum = 0;
	private float currentLiveMinionCooldown = 0;
	private Transform targetParent;
	private Transform alliesParent;
	/// <summary>
	/// Damage of each enraged hit; it is fixed when an attack starts.
	/// </summary>
	private float dam;
	/// <summary>
	/// Damage-over-time state: the damage per tick, the ticks remaining, and the interval between
	/// ticks with its running timer.
	/// </summary>
	private float damPerTick;
	private int ticksLeft;
	private float tickTimer;
	private float currentTickTimer;
	private TurretAim currentTurretAim;
	private AllyHealth currentAllyHealth;
	private Transform coin;
	private Transform damageNumbers;
	private Renderer renderer;
	private Animator enemyAnimator;
	private Animation enemyAnimation;
	private int attackHash;
	private int dieHash;
	private int walkHash;
	private int runHash;
	private int winHash;
	private int eatHash;
	private int roarHash;
	private int stunHash;
	private int raiseHash;
	private int startHash;
	/// <summary>
	/// The Animator bool that is currently true; AnimPlay clears it before it sets the next one.
	/// </summary>
	private int lastHash;
	private int currentHash;
	private Transform spawnSound;
	private GameFlow gameFlow;
	private float bestDistance;
	private bool killed = false;
	private bool pause = false;
	private Vector3 sinkPosition;
	private float eatCooldown;
	public bool eating = false;
	private bool boosted = false;
	private int corpseCount;
	private float winCheckCooldown;
	private float currentScreamCooldown;
	public bool screaming = false;
	private float currentScreamDuration;
	/// <summary>
	/// Scratch reference that is reused for spawned minions and for the enemies hit by a scream.
	/// </summary>
	private EnemyHealth enemyHealth;
	private Transform screamSound;
	private bool noGameFlow = false;
	/// <summary>
	/// Snapshot taken in Awake, before RandomBehavior changes anything, so that OnDespawned can
	/// restore a pooled instance.
	/// </summary>
	private bool originalResurrecter;
	private bool originalHasArmour;
	private bool originalEater;
	private string originalwalkAlternateAnimation;
	private string originalWalkAnimation;
	private float originalWalkAnimSpeed;
	private string originalAlternateAttack;
	private string originalDieAlternateAnimation;
	private Transform originalDeathSoundAltPrefab;
	private Transform originalParent;

	private bool enragedAttacking = false;
	private float attackCooldownReset;

	private bool isEffected;

	private bool stillEffected = false;


	/// <summary>
	/// True until Init has run. Awake and Start check it, and FindNewTower checks it so that a
	/// minion told to enrage right after Instantiate is set up before its Start runs.
	/// </summary>
	private bool runInit = true;

	/// <summary>
	/// Caches the spawner's "Waypoints" circuit, which SpawnMinion hands to each minion's tracker.
	/// </summary>
	public void SetWaves (SpawnEnemies wave) {
		spawnEnemies = wave;
		circuit = spawnEnemies.transform.Find ("Waypoints").GetComponent<WaypointCircuit> ();
	}

	/// <summary>
	/// Remembers the parent so that HandleSlowed and OnSpawned can put the enemy back after it has
	/// been reparented.
	/// </summary>
	public void SetParent (Transform p) {
		originalParent = p;
		transform.parent = originalParent;
	}

	public Transform GetDamageEffect () {
		return damageEffect;
	}

	/// <summary>
	/// Freezes Update, the movement missile and the animation together, and resumes all three when
	/// the pause ends.
	/// </summary>
	public void TogglePause (bool p) {
		pause = p;
		seekerMissile.TogglePause (p);
		if (pause) {
			AnimStop ();
		} else {
			AnimStart ();
		}
	}

	/// <summary>
	/// The snapshot must be taken before RandomBehavior, because that method overwrites
	/// walkAnimation, speed, walkAnimSpeed and the attack and death choices. Alternates are saved
	/// only when their flags are set.
	/// </summary>
	void Awake () {
		if (runInit) {
			originalResurrecter = resurrecter;
			originalSpeed = speed;
			originalHasArmour = hasArmour;
			originalEater = eater;
			originalwalkAlternateAnimation = walkAlternateAnimation;
			originalWalkAnimation = walkAnimation;
			originalWalkAnimSpeed = walkAnimSpeed;
			if (alternateAttack) {
				originalAlternateAttack = attackAlternateAnimation;
			}
			if (alternateDeath) {
				originalDieAlternateAnimation = dieAlternateAnimation;
				originalDeathSoundAltPrefab = deathSoundAltPrefab;
			}
			RandomBehavior ();
		}
	}

	void Start () {
		if (runInit) {
			Init ();
		}
	}

	/// <summary>
	/// Each roll is an independent 50% chance. The walk variant divides movement speed and
	/// multiplies animation speed by alternateAnimSpeed; with a value of 2, speed 5 becomes 2.5 and
	/// walkAnimSpeed 1 becomes 2.
	/// </summary>
	private void RandomBehavior () {
		if (!disableRandom && Random.value > 0.5f) {
			walkAnimation = walkAlternateAnimation;
			speed /= alternateAnimSpeed;
			walkAnimSpeed *= alternateAnimSpeed;
		}
		if (alternateAttack && Random.value > 0.5f) {
			attackAnimation = attackAlternateAnimation;
		}
		if (alternateDeath && Random.value > 0.5f) {
			dieAnimation = dieAlternateAnimation;
			deathSoundPrefab = deathSoundAltPrefab;
		}
	}

	/// <summary>
	/// Clears runInit first. Child objects are looked up by name only when they are not already
	/// cached, so a repeat Init after a pool respawn reuses them. Sound children start inactive and
	/// are switched on by PrepMinions and HandleScreamer.
	/// </summary>
	void Init () {
		runInit = false;
		if (spawnsMinions || liveMinions || spawnAfterEat) {
			if (!spawnSound) {
				spawnSound = transform.Find ("Spawn Sound");
			}
			spawnSound.gameObject.SetActive (false);
		}
		if (screamer) {
			if (!screamSound) {
				screamSound = transform.Find ("Scream Sound");
			}
			screamSound.gameObject.SetActive (false);
		}
		if (hasArmour) {
			if (!armourBarTransform) {
				armourBarTransform = transform.Find ("ArmourBar");
			}
			armourBar = armourBarTransform.GetComponent<HealthBar> ();
			currentArmour = maxArmour;
			withArmour.gameObject.SetActive (true);
			withoutArmour.gameObject.SetActive (false);
		}
		if (useAnimator) {
			enemyAnimator = GetComponentInChildren<Animator> ();
			attackHash = Animator.StringToHash (attackAnimation);
			dieHash = Animator.StringToHash (dieAnimation);
			walkHash = Animator.StringToHash (walkAnimation);
			runHash = Animator.StringToHash (runAnimation);
			winHash = Animator.StringToHash (winAnimation);
			eatHash = Animator.StringToHash (eatAnimation);
			roarHash = Animator.StringToHash (roarAnimation);
			stunHash = Animator.StringToHash (stunAnimation);
			raiseHash = Animator.StringToHash (raiseAnimation);
			startHash = Animator.StringToHash (startAnimation);
			lastHash = walkHash;
		}  else {
			InitAnimation ();
		}
		currentHealth = maxHealth;
		if (!healthBarTransform) {
			healthBarTransform = transform.Find ("HealthBar");
		}
		healthBar = healthBarTransform.GetComponent<HealthBar> ();
		currentHealth = maxHealth;
		if (!damageEffect) {
			damageEffect = transform.Find ("Damage Effect");
		}
		damageEffect.gameObject.SetActive (false);
		if (!selectionEffect) {
			selectionEffect = transform.Find ("Selected");
		}
		selectionEffect.gameObject.SetActive (false);
		if (!enragedEffect) {
			enragedEffect = transform.Find ("Enrage Effect");
		}
		enragedEffect.gameObject.SetActive (false);
		if (!bank) {
			bank = GameObject.Find ("Bank").transform.GetComponent<Bank> ();
		}
		if (!towers) {
			towers = GameObject.Find ("Towers").transform;
		}
		if (!allies) {
			allies = GameObject.Find ("Allies").transform;
		}
		if (!corpses) {
			corpses = GameObject.Find ("Destroyed Enemies").transform;
		}
		if (!enemies) {
			enemies = GameObject.Find ("Enemies").transform;
		}
		if (!lootParent) {
			lootParent = GameObject.Find ("Loot").transform;
		}
		
		seekerMissile = transform.GetComponentInChildren<SeekerMissile> ();
		if (!destroyedEnemies) {
			destroyedEnemies = GameObject.Find ("Destroyed Enemies").transform;
		}
		// For example, 3 minions and a deadDuration of 15 give 0.4, so the whole batch comes out
		// within half the time the body lies dead.
		minionCooldown = minionsCount / (deadDuration / 2);
		hasDot = false;
		if (!ui) {
			ui = GameObject.Find ("UI-Mission").transform;
		}
		// A 55 percentage spreads the cooldown from 0.55 to 1.45 times its base value. screamEarly
		// divides it by ten, so a base of 10 gives the first scream after 0.55 to 1.45 s.
		currentScreamCooldown = RandomPercentage (screamCooldown, 55);
		if (screamEarly) {
			currentScreamCooldown /= 10;
		}
		currentScreamDuration = RandomPercentage (screamDuration, 85);
		// Speed is spread between 75% and 125% of its value. Because OnDespawned restores
		// originalSpeed before Init runs again, the spread does not compound across pool reuses.
		speed = RandomPercentage (speed, 75);
		seekerMissile.speed = speed;
		seekerMissile.seekPrecision = speed;
		// A full stun (degrade 1) lasting startDuration holds the enemy still while the start
		// animation plays.
		if (hasStartAnimation) {
			Slow (1, startDuration);
			AnimStop ();
			AnimPlay (startAnimation);
		} else {
			AnimStop ();
			AnimPlay (walkAnimation);
		}
		// With a "Game Flow" object, the wave comes from GameFlow. Otherwise the code falls back
		// to the "Waves" object and sets noGameFlow, which hides the health bar and skips loot,
		// damage numbers and LoseMission.
		if (!gameFlow && GameObject.Find ("Game Flow")) {
			gameFlow = GameObject.Find ("Game Flow").transform.GetComponent<GameFlow> ();
			spawnEnemies = gameFlow.GetWave ();
			circuit = spawnEnemies.transform.Find ("Waypoints").GetComponent<WaypointCircuit> ();
		} else if(!spawnEnemies && !gameFlow) {
			spawnEnemies = GameObject.Find ("Waves").transform.GetComponent<SpawnEnemies> ();
			circuit = spawnEnemies.transform.Find ("Waypoints").GetComponent<WaypointCircuit> ();
			noGameFlow = true;
			hideHealthbar = true;
		}
		// Both bars start hidden; TakeDamage shows them only while the enemy is damaged but alive.
		healthBarTransform.gameObject.SetActive (false);

		if (hasArmour) {
			armourBarTransform.gameObject.SetActive (false);
		}
		// Each slot matches one EffectType value in declaration order, which is the order
		// AddEffect searches.
		int count = System.Enum.GetValues (typeof(EffectType)).Length;
		effectedBy = new EffectType[count];
		effectedBy = (EffectType[])System.Enum.GetValues (typeof(EffectType));
		effectDuration = new float[count];
		effected = new bool[count];
		for (int i = 0; i < count; i ++) {
			effectDuration[i] = 0;
			effected[i] = false;
		}
	}

	/// <summary>
	/// TakeDamage resets currentCooldown to 0, so the damage flash stays on until 0.4 s pass with
	/// no further hits.
	/// </summary>
	void Update () {
		if (!pause) {
			currentCooldown += Time.deltaTime;
			if (currentCooldown > 0.4f) {
				currentCooldown = 0;
				damageEffect.gameObject.SetActive (false);
			}
			if (isEffected) {
				HandleEffectedBy ();
			}
			if (dead) {
				HandleDead ();
				if (spawnsMinions) {
					HandleMinions ();
				}
			} else {
				if (slowed) {
					HandleSlowed ();
				}
				if (enraged && !eating) {
					HandleEnraged ();
				}
				if (hasDot) {
					HandleDot ();
				}
				// For a liveMinions enemy, spawnsMinions being true means a batch is in progress.
				// HandleMinions emits that batch and then clears the flag, which hands control
				// back to the live-minion timer.
				if (liveMinions) {
					if (spawnsMinions) {
						HandleMinions ();
					} else {
						HandleLiveMinions ();
					}
				}
				// Eating and screaming are suspended while the enemy is attacking a tower or ally
				// in melee.
				if (eater && !enragedAttacking) {
					HandleEater ();
				}
				if (screamer && !enragedAttacking) {
					HandleScreamer ();
				}
				CheckWin ();
				traveled += Time.deltaTime * speed;
				if (traveled > 1000 * speed) {
					DestroyEnemy ();
				}
			}
		}
	}

	/// <summary>
	/// Counts down each active effect and clears any effect whose time has run out.
	/// </summary>
	private void HandleEffectedBy () {
		stillEffected = false;
		for (int i = 0; i < effected.Length; i ++) {
			if (effected[i]) {
				effectDuration[i] -= Time.deltaTime;
				if (effectDuration[i] <= 0) {
					effected[i] = false;
					effectDuration[i] = 0;
				} else {
					stillEffected = true;
				}
			}
		}
	}

	/// <summary>
	/// Loot is dropped once, just before deadDuration, and only in GameFlow mode for enemies that
	/// will not rise. On the frame the loot is placed, the death timer does not advance.
	/// </summary>
	private void HandleDead () {
		if (!noGameFlow && !lootPlaced && !resurrecter && currentDeathCooldown > deadDuration - 0.1f) {
			Transform p = Instantiate (lootPrefab, transform.position, lookForward) as Transform;
			if (p) {
				p.parent = lootParent;
				Vector3 pos = p.position;
				pos.y = seekerMissile.groundLevel;
				p.position = pos;
				p.Rotate (Vector3.up * Random.value * 360);
				Destroy (p.gameObject, 30);
			}
			lootPlaced = true;
		} else {
			currentDeathCooldown += Time.deltaTime;
		}
		if (!animationStopped && currentDeathCooldown >= stopDeathAnimation)  {
			AnimStop ();
			animationStopped = true;
		}
		if (currentDeathCooldown > deadDuration / 1.5f) {
			sinkPosition = transform.position;
			sinkPosition.y -= Time.deltaTime * disappearSpeed * 20 / deadDuration;
			transform.position = sinkPosition;
			// Once sinking begins, a resurrecter rises. currentHealth is set to 1 so that
			// TakeDamage's guard against dead targets lets the heal through. With maxHealth 10 and
			// resurrectHealth 1, the call is TakeDamage(-10); 1 + 10 exceeds 10, so the heal is
			// clamped to 9 and health ends at 10.
			if (resurrecter) {
				dead = false;
				resurrecter = false;
				speed *= resurrectSpeed;
				Reset ();
				Slow (1, resurrectDuration);
				AnimStop ();
				AnimPlay (raiseAnimation);
				healthBarTransform.gameObject.SetActive (true);
				currentHealth = 1;
				TakeDamage (-maxHealth * resurrectHealth, false, transform);
				transform.tag = "Enemy";
				// DestroyEnemy copied the enraged state into resurrecterEnrage, so an enemy that
				// died raging resumes hunting towers.
				if (resurrecterEnrage) {
					FindNewTower ();
				}
			}
		}
	}

	/// <summary>
	/// Emits one minion every minionCooldown seconds until currentMinion reaches minionsCount, then
	/// stops spawning and silences the spawn sound.
	/// </summary>
	private void HandleMinions () {
		if (currentMinionCooldown > minionCooldown) {
			SpawnMinion ();
			currentMinionCooldown = 0;
			currentMinion ++;
			if (currentMinion >= minionsCount) {
				spawnsMinions = false;
				spawnSound.gameObject.SetActive (false);
			}
		} else {
			currentMinionCooldown += Time.deltaTime;
		}
	}

	/// <summary>
	/// Every liveMinionsTimer seconds this starts a batch and stuns the enemy for minionCooldown *
	/// (minionsCount + 1) seconds, for example 0.4 * 4 = 1.6 s, which covers the whole batch.
	/// </summary>
	private void HandleLiveMinions () {
		if (currentLiveMinionCooldown > liveMinionsTimer) {
			currentLiveMinionCooldown = 0;
			currentMinion = 0;
			spawnsMinions = true;
			Slow (1, minionCooldown * (minionsCount +1));
			PrepMinions ();
		} else {
			currentLiveMinionCooldown += Time.deltaTime;
		}
	}

	/// <summary>
	/// The minion appears here, follows the same circuit starting from the waypoint index
	/// PrepMinions computed, and shares this enemy's parent. With minonHealthBoost, maxHealth 30
	/// and 3 minions, each minion gets 10.
	/// </summary>
	private void SpawnMinion () {
		Transform enemy = Instantiate (minionsPrefab, transform.position, transform.rotation) as Transform;
		if (enemy) {
			WaypointProgressTracker tracker = enemy.GetComponent<WaypointProgressTracker> ();
			tracker.SetCircuit (circuit);
			tracker.Reset (progressNum);
			enemyHealth = enemy.GetComponent<EnemyHealth> ();
			enemyHealth.SetParent (originalParent);
			if (minonHealthBoost) {
				enemyHealth.maxHealth = maxHealth / minionsCount;
				enemyHealth.currentHealth = enemyHealth.maxHealth;
			}
			if (minionsEnrage) {
				enemyHealth.FindNewTower ();
			}
		}
	}

	/// <summary>
	/// When the slow time runs out, this restores the missile to the current speed, clears the
	/// degrade, resets the animation speed and, for a living enemy, resumes walking under its
	/// original parent.
	/// </summary>
	private void HandleSlowed () {
		if (slowCooldown < currentSlowCooldown) {
			seekerMissile.speed = speed;
			slowed = false;
			currentSlowDegrade = 0;
			animationStopped = false;
			AnimSpeed (1);

			if (!dead) {
				AnimPlay (walkAnimation);
				if (!useAnimator) {
					enemyAnimation.wrapMode = WrapMode.Loop;
				}
				if (transform.parent != originalParent) {
					transform.parent = originalParent;
				}
			}
		}
		currentSlowCooldown += Time.deltaTime;
	}

	/// <summary>
	/// Picks a new target when the current one is gone or, for non-eaters, when it no longer sits
	/// under the parent it had when chosen.
	/// </summary>
	private void HandleEnraged () {
		if (!target) {
			enragedAttacking = false;
			AnimPlay (walkAnimation);
			FindNewTower ();
		} else if (!eater && !(target.parent == targetParent)) {
			enragedAttacking = false;
			AnimPlay (walkAnimation);
			FindNewTower ();
		}
		// With no tower or ally left, FindNewTower has ended the rage and there is nothing to attack.
		if (!enraged) {
			return;
		}
		distance = Vector3.Distance (transform.position, target.position);

		// An attack starts inside minDistance and stops only beyond 1.5 times that distance, so
		// the enemy does not flicker between states at the boundary. The interval is half the
		// animation length, which is 0.5 s under Animator. With currentHealth 100, dam is 100 / 20
		// * 0.5 = 2.5, so a weaker enemy hits less hard.
		if (!enragedAttacking 
		         && target.tag != "Destroyed"
		         && distance < minDistance) {
			enragedAttacking = true;
			AnimPlay (attackAnimation);
			seekerMissile.gameObject.SetActive (false);
			attackCooldownReset = AnimLength ();
			attackCooldownReset *= 0.5f;
			dam = currentHealth  / 20 * attackCooldownReset;
			attackCooldown = attackCooldownReset;
			// The component to damage is chosen by parent: TurretAim under the towers, AllyHealth
			// otherwise.
			if (target.parent == towers) {
				currentTurretAim = target.GetComponent<TurretAim> ();
			} else {
				currentAllyHealth = target.GetComponent<AllyHealth> ();
			}
		} else if (enragedAttacking && distance > minDistance * 1.5f) {
			enragedAttacking = false;
			AnimPlay (walkAnimation);
			seekerMissile.gameObject.SetActive (true);
		}
		// The first hit lands one interval after the attack starts. Blue damage numbers appear
		// only when dam is above 1.
		if (enragedAttacking) {
			if (attackCooldown <= 0) {
				attackCooldown = attackCooldownReset;
				if (target.parent == towers) {
					currentTurretAim.TakeDamage (dam, transform);
				} else {
					currentAllyHealth.TakeDamage (dam, transform);
				}
				if (dam > 1) {
					ShowDamageNumbers (dam, target, Color.blue);
				}
			}
			attackCooldown -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Deals one tick every tickTimer seconds. The turret's xp is capped at the health remaining,
	/// so overkill is not credited, and a kill counts when TakeDamage reports one.
	/// </summary>
	private void HandleDot () {
		currentTickTimer += Time.deltaTime;
		if (tickTimer < currentTickTimer) {
			currentTickTimer = 0;
			ticksLeft --;
			if (ticksLeft <= 0) {
				hasDot = false;
			}
			if (currentHealth < damPerTick) {
				currentTurretAim.AddXp (currentHealth);
			} else {
				currentTurretAim.AddXp (damPerTick);
			}
			if (TakeDamage (damPerTick, false, transform)) {
				currentTurretAim.kills ++;
			}
		}
	}

	/// <summary>
	/// Has three states: eating, closing on a claimed corpse (eating begins inside minDistance /
	/// 1.5), and searching every 0.2 s. Regeneration runs at 0.25 * maxHealth / eatAnimSpeed per
	/// second; with maxHealth 100 and eatAnimSpeed 4 that is 6.25/s, or about 25 health over the
	/// full meal.
	/// </summary>
	private void HandleEater () {
		if (eating) {
			eatCooldown += Time.deltaTime;
			if (regenWhileEat && currentHealth < maxHealth) {
				currentHealth += Time.deltaTime * 0.25f * maxHealth / eatAnimSpeed;
				healthBar.setHealth (currentHealth, maxHealth);
			}
			// Finishing a meal removes the speed boost, optionally spawns one minion from the next
			// waypoint, leaves a destroyed-enemy remnant and looks for the next corpse.
			if (eatCooldown >= eatAnimSpeed) {
				eating = false;
				Reset ();
				if (spawnAfterEat) {
					PrepMinions ();
					SpawnMinion ();
				}
				Transform p = Instantiate (destroyedPrefab, transform.position, destroyedPrefab.rotation) as Transform;
				if (p) {
					p.parent = lootParent;
				}

				FindNewCorpse ();
			}
		} else if (target && target.tag == "Destroyed") {
			distance = Vector3.Distance (transform.position, target.position);
			if (distance < minDistance / 1.5f) {
				eating = true;
				eatCooldown = 0;
				AnimPlay (eatAnimation);
				seekerMissile.gameObject.SetActive (false);
			}
		} else {
			// FindClosest with 100 measures exact distances, because RandomPercentage(d, 100)
			// returns d. A corpse within smellDistance ends any rage and starts the chase;
			// otherwise a boosted eater returns to its path.
			if (eatCooldown > 0.2f) {
				bestDistance = 1000000;
				FindClosest (corpses, 100);
				if (bestDistance <= smellDistance) {
					FindNewCorpse ();
					enraged = false;
				} else if (boosted) {
					Reset ();
				}
				eatCooldown = 0;
			}
			eatCooldown += Time.deltaTime;
		}
	}

	/// <summary>
	/// Alternates between a cooldown spread at 55% and a scream spread at 85%. While screaming, the
	/// enemy's own missile is off, and walking and speed are restored when the scream ends.
	/// </summary>
	private void HandleScreamer () {
		if (screaming) {
			if (currentScreamDuration <= 0) {
				currentScreamDuration = RandomPercentage (screamDuration, 85);
				screaming = false;
				AnimPlay (walkAnimation);
				seekerMissile.gameObject.SetActive (true);
				seekerMissile.speed = speed;
				screamSound.gameObject.SetActive (false);
			} else {
				currentScreamDuration -= Time.deltaTime;
			}
		} else {
			if (currentScreamCooldown <= 0) {
				currentScreamCooldown = RandomPercentage (screamCooldown, 55);
				screaming = true;
				AnimPlay (roarAnimation);
				seekerMissile.gameObject.SetActive (false);
				screamSound.gameObject.SetActive (true);
				foreach (Transform enemy in enemies.transform) {
					distance = Vector3.Distance (transform.position, enemy.position);
					if (distance < screamRange) {
						enemyHealth = enemy.GetComponent<EnemyHealth> ();
						// Enemies that are already slowed, screaming, eating or spawning are
						// skipped, so the scream cannot override a stun. A 3 percentage spreads
						// values from 3% to 197% of the base, averaging the base.
						if (screamSpeed != 0 && !enemyHealth.slowed && !enemyHealth.screaming && !enemyHealth.eating && !enemyHealth.spawnsMinions) {
							enemyHealth.Slow (RandomPercentage(screamSpeed, 3), RandomPercentage(screamDuration, 3));
						}
						if (screamHeal != 0) {
							// Heals through negative damage; a screamHeal of -25 heals between
							// 0.75 and 49.25, and TakeDamage clamps the result to maxHealth.
							enemyHealth.TakeDamage (RandomPercentage(screamHeal, 3), false, transform);
						}
						if (boostPrefab) {
							PathologicalGames.PoolManager.Pools["Particles"].Spawn (boostPrefab, enemy.position, boostPrefab.rotation);
						}
					}
				}
			} else {
				currentScreamCooldown -= Time.deltaTime;
			}
		}

	}

	/// <summary>
	/// Returns true only on the call that kills; an enemy that is already dead returns false at
	/// once, so it cannot be rewarded twice. Positive damage goes to armour if any remains,
	/// otherwise to health. Negative damage heals only when there is no armour.
	/// </summary>
	public bool TakeDamage (float damage, bool crit, Transform source) {
		if (currentHealth <= 0) {
			return false;
		}
		killed = false;
		// A crit pays one credit and drops a coin. If the hit is not lethal, it stuns for damage /
		// currentHealth * 5 seconds with a 1 s minimum: 40 against 100 stuns for 2 s, while 10
		// against 100 gives 0.5, raised to 1 s.
		if (crit) {
			bank.credits ++;
			coin = PathologicalGames.PoolManager.Pools["Particles"].Spawn(coinPrefab, transform.position, transform.rotation);
			if (coin) {
				coin.parent = lootParent;
			}
			if (damage < currentHealth) {
				slowCooldown = damage / currentHealth * 5;
				if (slowCooldown < 1) {
					slowCooldown = 1;
				}
				Slow (1, slowCooldown);
			}
		}
		currentCooldown = 0;
		if (hasArmour) {

			// Armour absorbs the whole hit; damage beyond the armour that remains does not carry
			// over to health.
			if (damage > 0) {
				currentArmour -= damage * damageReduction;
				armourBar.setHealth (currentArmour, maxArmour);
				if (currentArmour <= 0) {
					DestroyArmour ();
				}
				if (damage > 1) {
					if(!noGameFlow) {
						ShowDamageNumbers (damage, transform, Color.white);
					}
					damageEffect.gameObject.SetActive (true);
				}
			}
		} else  if (damage > 0) {
			currentHealth -= damage * damageReduction;
			healthBar.setHealth (currentHealth, maxHealth);
			if (currentHealth <= 0) {
				DestroyEnemy ();
				killed = true;
			}
			if (damage > 1) {
				if(!noGameFlow) {
					ShowDamageNumbers (damage, transform, Color.red);
				}
				damageEffect.gameObject.SetActive (true);
			}
		} else {
			// A heal is clamped so health never exceeds maxHealth. With health 8, max 10 and
			// damage -5, 13 exceeds 10, so damage becomes -2 and health ends at 10. A green number
			// shows only when the clamped heal is above 1.
			if (currentHealth - damage > maxHealth) {
				damage = currentHealth - maxHealth;
			}
			currentHealth -= damage;
			healthBar.setHealth (currentHealth, maxHealth);
			if (damage < -1 && !noGameFlow) {
				ShowDamageNumbers (-damage, transform, Color.green);
			}
		}
		if (!hideHealthbar && currentHealth < maxHealth && currentHealth > 0) {
			healthBarTransform.gameObject.SetActive (true);
		} else {
			healthBarTransform.gameObject.SetActive (false);
		}
		if (hasArmour && !hideHealthbar && currentArmour < maxArmour && currentArmour > 0) {
			armourBarTransform.gameObject.SetActive (true);
		} else if (hasArmour) {
			armourBarTransform.gameObject.SetActive (false);
		}
		return killed;
	}

	/// <summary>
	/// Shares half of maxHealth evenly across all towers; maxHealth 100 with 4 towers gives 12.5 xp
	/// each.
	/// </summary>
	private void SharedXpForKill () {
		float xp = maxHealth / towers.childCount / 2;
		foreach (Transform child in towers.transform) {
			TurretAim turretAim = child.GetComponent<TurretAim> ();
			turretAim.AddXp (xp);
		}
	}

	/// <summary>
	/// Selection switches the tag to "EnemySelected" and tells every tower about this enemy;
	/// deselecting restores the "Enemy" tag.
	/// </summary>
	public void Selected (bool isSelected) {
		selected = isSelected;
		selectionEffect.gameObject.SetActive (isSelected);
		if (isSelected) {
			ReportLog ();
			transform.tag = "EnemySelected";
			TurretAim turretAim;
			foreach (Transform child in towers.transform) {
				turretAim = child.GetComponent<TurretAim> ();
				turretAim.SelectedEnemy (transform);
			}
		} else {
			transform.tag = "Enemy";
		}
	}

	/// <summary>
	/// Searches effectedBy linearly. A match adds to any time already remaining rather than
	/// replacing it, and a type with no match is logged and ignored.
	/// </summary>
	public void AddEffect (EffectType effectType, float duration) {
		bool match = false;
		int i = 0;
		while (!match) {
			if (effectType == effectedBy[i]) {
				match = true;
				effectDuration[i] += duration;
				effected [i] = true;
				isEffected = true;
			}
			i ++;
			if (!match && i >= effectedBy.Length) {
				Debug.Log ("Failed to find effect that match. Can't add effects duration on the enemy");
				match = true;
			}
		}
	}

	/// <summary>
	/// slowDegrade is the fraction of speed removed, and 1 means a stun. While stunned, further
	/// calls are ignored. Repeating the same degrade first restores the base speed, so with speed 5
	/// a 0.5 slow gives 2.5 both times; a different degrade compounds, so 0.2 after that gives 2.
	/// The duration is replaced, not added.
	/// </summary>
	public void Slow (float slowDegrade, float slowDuration) {
		if (currentSlowDegrade == 1) {
			return;
		}
		if (slowed && currentSlowDegrade == slowDegrade) {
			seekerMissile.speed = speed;
		}
		slowed = true;
		currentSlowCooldown = 0;
		slowCooldown = slowDuration;
		currentSlowDegrade = slowDegrade;
		seekerMissile.speed *= 1 - currentSlowDegrade;
		if (currentSlowDegrade == 1) {
			animationStopped = true;
			AnimPlay (stunAnimation);
			if (!useAnimator) {
				enemyAnimation.wrapMode = WrapMode.Once;
			}
		} else {
			AnimSpeed (1 - currentSlowDegrade);
		}
	}

	/// <summary>
	/// When a stacking DoT is applied, the unpaid damage is kept and spread across the new ticks.
	/// An old DoT at 5 per tick with 2 ticks left, plus a new DoT of 30 over 6 ticks, gives 5 * 2 /
	/// 6 + 5, about 6.67 per tick, which totals 40. The particle is spawned only when no DoT is
	/// active.
	/// </summary>
	public void Dot (Transform dotPrefab, float dotDamage, float dotDuration, int dotTicks, bool hasStackingDot, TurretAim turretAim) {
		if (hasDot && hasStackingDot) {
			damPerTick *= (float)ticksLeft / dotTicks;
			damPerTick += dotDamage / dotTicks;
		} else {
			damPerTick = dotDamage / dotTicks;
		}
		ticksLeft = dotTicks;
		tickTimer = dotDuration / dotTicks;
		currentTickTimer = 0;
		currentTurretAim = turretAim;
		if (!hasDot) {
			Transform p = PathologicalGames.PoolManager.Pools["Particles"].Spawn(dotPrefab, transform.position + (Vector3.up * Random.value), lookZero);
			if (p) {
				p.parent = transform;
			}
		}
		hasDot = true;
	}

	private void ReportLog () {
	}

	/// <summary>
	/// Adding 0.5 before flooring rounds positive values, so 12.6 shows as 13. Values above 100
	/// double the font size and lifetime, up to five times above 100000.
	/// </summary>
	private void ShowDamageNumbers (float damage, Transform overTarget, Color colorText) {
		if (damage > 0) {
			damage += 0.5f;
		}
		damageNumbers = Instantiate (damageNumbersPrefab, overTarget.position, lookForward) as Transform;
		if (damageNumbers) {
			damageNumbers.parent = ui;
			float timeScreen = 1f;
			if (damage > 100000) {
				timeScreen = 5;
			} else if (damage > 10000) {
				timeScreen = 4;
			} else if (damage > 1000) {
				timeScreen = 3;
			} else if (damage > 100 || damage <  -1) {
				timeScreen = 2;
			}
			TextMesh text = damageNumbers.GetComponent<TextMesh> ();
			text.text = Mathf.FloorToInt (damage).ToString ();
			text.fontSize = Mathf.FloorToInt (timeScreen * text.fontSize);
			text.color = colorText;

			Destroy (damageNumbers.gameObject, 0.5f * timeScreen);
		}
	}

	/// <summary>
	/// Swaps to the unarmoured model and looks up the legacy Animation again, since the swapped
	/// model carries its own. It then stuns briefly; from now on, damage hits health.
	/// </summary>
	void DestroyArmour () {
		hasArmour = false;
		armourBarTransform.gameObject.SetActive (false);
		Transform p = PathologicalGames.PoolManager.Pools["Particles"].Spawn (loseArmourPrefab, transform.position, destroyedPrefab.rotation);
		if (p) {
			p.parent = lootParent;
		}
		withArmour.gameObject.SetActive (false);
		withoutArmour.gameObject.SetActive (true);
		enemyAnimation = null;
		if (!useAnimator) {
			InitAnimation ();
		}
		AnimPlay (walkAnimation);
		Slow (1, 1.67f);
	}

	/// <summary>
	/// Pays floor(maxHealth / 10 / episode²) + 1 credits; maxHealth 100 in episode 2 gives
	/// floor(2.5) + 1 = 3. The body moves under "Destroyed Enemies", the same object eaters search
	/// for corpses, and is tagged "Destroyed".
	/// </summary>
	void DestroyEnemy () {
		// Works out the next waypoint and starts the spawn sound; HandleMinions then emits the
		// minions while the body lies dead.
		if (spawnsMinions) {
			PrepMinions ();
		}
		bank.credits += Mathf.FloorToInt (maxHealth / 10 / spawnEnemies.episode / spawnEnemies.episode) + 1;
		SharedXpForKill ();
		Transform p = Instantiate (destroyedPrefab, transform.position, destroyedPrefab.rotation) as Transform;
		if (p) {
			p.parent = lootParent;
		}
		Transform deathSound = PathologicalGames.PoolManager.Pools["Particles"].Spawn (deathSoundPrefab, transform.position, transform.rotation);
		if (deathSound) {
			deathSound.parent = lootParent;
		}
		AnimStop ();
		AnimPlay (dieAnimation);
		transform.parent = destroyedEnemies;
		dead = true;
		if (selected) {
			Selected (false);
		}
		if (!useAnimator) {
			enemyAnimation.wrapMode = WrapMode.Once;
		}
		healthBarTransform.gameObject.SetActive (false);
		damageEffect.gameObject.SetActive (false);
		seekerMissile.gameObject.SetActive (false);
		enragedEffect.gameObject.SetActive (false);
		resurrecterEnrage = enraged;
		enraged = false;
		transform.tag = "Destroyed";
		// A resurrecter keeps its object and collider so that HandleDead can raise it; every other
		// enemy is destroyed after deadDuration.
		if (!resurrecter) {
			seekerMissile.onGround = false;
			Destroy (transform.gameObject, deadDuration);
			transform.collider.enabled = false;
			if (disintigrate) {
				withoutArmour.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Minions start at the waypoint after this enemy's current one, wrapping around, so index 4 of
	/// 5 waypoints becomes 0.
	/// </summary>
	private void PrepMinions () {
		circuit = spawnEnemies.transform.Find ("Waypoints").GetComponent<WaypointCircuit> ();
		WaypointProgressTracker tracker = transform.GetComponent<WaypointProgressTracker> ();
		progressNum = tracker.progressNum;
		progressNum = (progressNum + 1) % circuit.Waypoints.Length;
		spawnSound.gameObject.SetActive (true);
	}

	/// <summary>
	/// Eating is switched off until OnDespawned restores it. The missile is pointed at the target,
	/// and the first attack waits one animation length.
	/// </summary>
	private void Enrage (Transform currentTower) {
		eater = false;
		enraged = true;
		target = currentTower;
		targetParent = target.parent;
		seekerMissile.gameObject.SetActive (true);
		seekerMissile.targetObject = currentTower.gameObject;
		seekerMissile.speed = speed;
		attackCooldown = AnimLength ();
		transform.LookAt (currentTower);
	}

	/// <summary>
	/// With no towers or allies left, the enemy plays its win animation, loses the mission in
	/// GameFlow mode and stops raging. Otherwise both groups are searched with a 75 percentage,
	/// which spreads distances from 75% to 125%, so enemies split across nearby targets.
	/// bestDistance is shared, so the closer of the two results wins.
	/// </summary>
	public void FindNewTower () {
		if (runInit) {
			Init ();
		}
		int towersCount = towers.transform.childCount;
		int alliesCount = allies.transform.childCount;
		if (towersCount <= 0 && alliesCount <= 0) {
			AnimPlay (winAnimation);
			if (!noGameFlow) { // mission mode, auto stop
				gameFlow.LoseMission ();
			}
			enraged = false;
			seekerMissile.gameObject.SetActive (false);
		} else {
			bestDistance = 1000000;
			if (towersCount > 0) {
				FindClosest (towers, 75);
			}
			if (alliesCount > 0) {
				FindClosest (allies, 75);
			}
			Enrage (target);
		}
	}

	/// <summary>
	/// Boosts speed only once per chase. With no corpses left, the enemy either enrages or returns
	/// to its path. The chosen corpse is moved under lootParent, which removes it from the corpse
	/// list so that no other eater picks it.
	/// </summary>
	private void FindNewCorpse () {
		if (!boosted) {
			Debug.Log ("Triggering boosted");
			boosted = true;
			speed *= speedBeforeEat;
			AnimPlay (runAnimation);
		}
		corpseCount = corpses.transform.childCount;
		if (corpseCount <= 0) {
			if (enrageAfterEat) {
				FindNewTower ();
			} else {
				Reset ();
			}
		} else {
			bestDistance = 1000000;
			if (corpseCount > 0) {
				FindClosest (corpses, 75);
			}
			seekerMissile.gameObject.SetActive (true);
			seekerMissile.targetObject = target.gameObject;
			seekerMissile.speed = speed;
			AnimPlay (runAnimation);
			target.parent = lootParent;
		}
	}

	/// <summary>
	/// Keeps the best result across calls through bestDistance, so callers reset it before
	/// searching.
	/// </summary>
	private void FindClosest (Transform targets, int percentage) {
		foreach (Transform enemy in targets.transform) {
			distance = Vector3.Distance (transform.position, enemy.position);
			distance = RandomPercentage (distance, percentage);
			if (distance < bestDistance) {
				target = enemy;
				bestDistance = distance;
			}
		}
	}

	/// <summary>
	/// Runs the same empty-map check as FindNewTower, but only once every 2 s, and leaves the
	/// enemy's rage unchanged.
	/// </summary>
	private void CheckWin () {
		if (winCheckCooldown > 2) {
			winCheckCooldown = 0;			
			int towersCount = towers.transform.childCount;
			int alliesCount = allies.transform.childCount;
			if (towersCount <= 0 && alliesCount <= 0) {
				AnimPlay (winAnimation);
				if (!noGameFlow) { // mission mode, auto stop
					gameFlow.LoseMission ();
				}
			}
		}
		winCheckCooldown += Time.deltaTime;
	}

	/// <summary>
	/// Clips are looked up by name, so the walk and run clips, and the eat clip for eaters, must
	/// exist on the legacy Animation.
	/// </summary>
	private void InitAnimation () {
		if (!enemyAnimation) {
			enemyAnimation = GetComponentInChildren<Animation> ();
		}
		enemyAnimation.wrapMode = WrapMode.Loop;
		enemyAnimation[walkAnimation].speed = walkAnimSpeed;
		enemyAnimation[runAnimation].speed = walkAnimSpeed;
		if (eater) {
			enemyAnimation[eatAnimation].speed = walkAnimSpeed;
		}
	}

	private void AnimStop () {
		if (useAnimator) {
			enemyAnimator.speed = 0;
		} else {
			enemyAnimation.Stop ();
		}
	}

	private void AnimStart () {
		if (useAnimator) {
			enemyAnimator.speed = 1;
		} else {
			enemyAnimation.Play ();
		}
	}

	/// <summary>
	/// Under Animator, each state is one bool; the previous bool is cleared so only one stays true.
	/// A name that matches no other state falls back to walk. Playing also resets the Animator
	/// speed to 1.
	/// </summary>
	private void AnimPlay (string anim) {
		if (useAnimator) {
			if (anim == attackAnimation) {
				currentHash = attackHash;
			} else if (anim == dieAnimation) {
				currentHash = dieHash;
			} else if (anim == winAnimation) {
				currentHash = winHash;
			} else if (anim == eatAnimation) {
				currentHash = eatHash;
			} else if (anim == roarAnimation) {
				currentHash = roarHash;
			} else if (anim == stunAnimation) {
				currentHash = stunHash;
			} else if (anim == raiseAnimation) {
				currentHash = raiseHash;
			} else if (anim == startAnimation) {
				currentHash = startHash;
			} else if (anim == runAnimation) {
				currentHash = runHash;
			}else {
				currentHash = walkHash;
			}

			if (lastHash != currentHash) {
				enemyAnimator.SetBool (lastHash, false);
			}
			enemyAnimator.SetBool (currentHash, true);
			lastHash = currentHash;
			enemyAnimator.speed = 1;
		} else {
			enemyAnimation.Play (anim);
		}
	}

	/// <summary>
	/// Under Animator this scales every state; under legacy Animation it scales only the walk, run
	/// and eat clips.
	/// </summary>
	private void AnimSpeed (float percentage) {
		if (useAnimator) {
			enemyAnimator.speed = percentage;
		} else {
			enemyAnimation[walkAnimation].speed = walkAnimSpeed * percentage;
			enemyAnimation[runAnimation].speed = walkAnimSpeed * percentage;
			if (eater) {
				enemyAnimation[eatAnimation].speed = walkAnimSpeed * percentage;
			}
		}
	}

	/// <summary>
	/// The Animator path uses a fixed length of 1; the legacy path uses the default clip's length.
	/// </summary>
	private float AnimLength () {
		if (useAnimator) {
			return 1;
		}
		return enemyAnimation.clip.length;
	}

	private float RandomPercentage (float originalValue, int percentage) {
		if (disableRandom) {
			return originalValue;
		}
		// Returns a value spread evenly between percentage% and (200 - percentage)% of
		// originalValue, e.g. 10 at 75 gives 7.5 to 12.5. With disableRandom set it returns
		// originalValue unchanged.
		return  originalValue * percentage / 100 + Random.value * 2 * (originalValue - originalValue * percentage / 100);
	}

	/// <summary>
	/// Sends the missile back to the child "Waypoint Target Object" so the enemy follows its path
	/// again, and removes any eating boost.
	/// </summary>
	private void Reset () {
		seekerMissile.gameObject.SetActive (true);
		seekerMissile.targetObject = transform.Find ("Waypoint Target Object").gameObject;
		seekerMissile.speed = speed;
		if (boosted) {
			Debug.Log ("Removing boosted");
			boosted = false;
			speed /= speedBeforeEat;
			seekerMissile.speed = speed;
			AnimPlay (walkAnimation);
		}
	}

	/// <summary>
	/// Pool spawn hook: it re-parents the enemy and runs Init again, which re-randomizes speed and
	/// rebuilds the effect arrays.
	/// </summary>
	void OnSpawned () {
		transform.parent = originalParent;
		Init ();
	}

	/// <summary>
	/// Pool despawn hook: it restores the Awake snapshot and clears combat state. The random
	/// variants are not rolled again, but walkAnimation and speed return to their values from
	/// before the roll.
	/// </summary>
	void OnDespawned () {
		if (disintigrate) {
			withoutArmour.gameObject.SetActive (true);
		}
		resurrecter = originalResurrecter;
		hasArmour = originalHasArmour;
		speed = originalSpeed;
		walkAnimation = originalWalkAnimation;
		walkAnimSpeed = originalWalkAnimSpeed;
		eater = originalEater;
		transform.tag = "Enemy";
		currentHealth = maxHealth;
		currentArmour = maxArmour;
		dead = false;
		enraged = false;
		currentDeathCooldown = 0;
		traveled = 0;
		hasDot = false;
		screaming = false;
		eating = false;
		slowed = false;
		currentSlowDegrade = 0;
		AnimSpeed (1);
		animationStopped = false;
		AnimStart ();
		walkAlternateAnimation = originalwalkAlternateAnimation;
		if (alternateAttack) {
			attackAlternateAnimation = originalAlternateAttack;
		}
		if (alternateDeath) {
			dieAlternateAnimation = originalDieAlternateAnimation;
			deathSoundAltPrefab = originalDeathSoundAltPrefab;
		}
		if (hasArmour) {
			withArmour.gameObject.SetActive (true);
			withoutArmour.gameObject.SetActive (false);
			enemyAnimation = null;
			if (!useAnimator) {
				InitAnimation ();
			}
			AnimPlay (walkAnimation);
		}
		Reset ();
		transform.collider.enabled = true;
	}

	/// <summary>
	/// Sets an Animator bool, waits one frame and clears it, which produces a one-frame pulse.
	/// </summary>
	private IEnumerator TriggerAnimatorBool (string name) {
		enemyAnimator.SetBool (name, true);
		yield return null;
		enemyAnimator.SetBool (name, false);
	}

}
