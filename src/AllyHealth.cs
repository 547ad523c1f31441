/*
 * Runs an allied unit: it takes damage either through its own health and health bar or by
 * forwarding it to a vp_FPPlayerDamageHandler, and, with hasAiAttack set, it searches the children
 * of the Enemies object for the nearest one within maxRange, faces it and damages it on a fixed
 * interval. Update drives all of this from two timers, and pause freezes it. Once Death flags the
 * unit dead, Update only runs the death sequence: the looping clip is stopped, the body sinks
 * during the second half and the object is destroyed after deadDuration seconds.
 */
using UnityEngine;

public class AllyHealth : MonoBehaviour
{
	public float maxHealth = 10;
	public bool hasAiAttack = true;
	public bool canAnimate = true;
	public float damage = 1;
	/// <summary>
	/// Seconds between shots, not a movement speed: HandleAttack fires once waitFireAtTarget
	/// exceeds it.
	/// </summary>
	public float speed = 2;
	/// <summary>
	/// Radius used both to choose a target and to drop one that moves away.
	/// </summary>
	public float maxRange = 8;
	public float currentHealth;
	public float wanderRange = 3;
	public float wanderSpeed = 1;
	
	[SerializeField]
	public Transform destroyedPrefab;
	private Transform destroyedAllies;
	private HealthBar healthBar;
	
	public bool canRun = false;
	
	private Transform currentTarget;
	private Transform potentialTarget;
	private float distance;
	private float bestDistance;
	private Transform enemies;
	private float waitFireAtTarget = 0;
	private float waitFindNewTarget = 0;
	/// <summary>
	/// Seconds between target searches; FindNewTarget restarts the timer at a random value from 0
	/// to 1, so searches come every 1 to 2 seconds and are spread across frames for different
	/// units.
	/// </summary>
	private float maxWaitFindNewTarget = 2;
	/// <summary>
	/// True while currentTarget and enemyHealth hold a target chosen by FindNewTarget.
	/// </summary>
	private bool inRange = false;
	private int i = 0;
	private EnemyHealth enemyHealth;
	
	public string attackAnimation = "attack";
	public string dieAnimation = "die";
	public string runAnimation = "run";
	public string idleAnimation = "idle";
	public bool useFPPlayerDamageHandler = false;
	
	public bool useAnimator = false;
	
	public float attackAnimationSpeed = 0;
	public float dieAnimationSpeed = 0;
	public float runAnimationSpeed = 0;
	public float idleAnimationSpeed = 1.5f;
	
	private Animator allyAnimator;
	private Animation allyAnimation;
	private Transform shootEffect;
	private Transform shootAudio;
	private bool stoppedShootEffect = false;
	
	public float deadDuration = 15;
	public float disappearSpeed = 0.1f;
	/// <summary>
	/// Seconds after death before the clip is stopped; every clip is set to loop, so without this
	/// the die clip would repeat.
	/// </summary>
	public float stopDeathAnimation = 1.96f;
	private Bank bank;
	
	private bool pause = false;
	
	private bool dead = false;
	private float currentDeathCooldown = 0;
	private bool animationStopped = false;
	private Vector3 sinkPosition;
	private vp_FPPlayerDamageHandler fPPlayerDamageHandler;
	
	public void TakeDamage (float dam, Transform source)
	{
		// On this path currentHealth and the health bar are left untouched and Death is not called
		// here.
		if (useFPPlayerDamageHandler)
		{
			fPPlayerDamageHandler.Damage(new vp_DamageInfo(dam, source, source));
		}
		else
		{
			currentHealth -= dam;
			healthBar.setHealth(currentHealth, maxHealth);
			if (currentHealth <= 0)
			{
				Death();
			}
		}
	}
	
	public void TogglePause (bool p)
	{
		// While paused, Update does nothing, so timers, attacks and the death sequence all halt.
		pause = p;
		if (canAnimate)
		{
			if (pause)
			{
				AnimStop();
			}
			else
			{
				AnimStart();
			}
		}
	}
	
	void Start ()
	{
		// Health must be full before the bar is first set below.
		currentHealth = maxHealth;
		if (useFPPlayerDamageHandler)
		{
			fPPlayerDamageHandler = transform.GetComponent<vp_FPPlayerDamageHandler>();
		}
		else
		{
			// These lookups throw if the named objects Destroyed Allies, HealthBar, Shoot Effect,
			// Shoot Audio, Enemies or Bank are missing.
			destroyedAllies = GameObject.Find("Destroyed Allies").transform;
			healthBar = transform.Find("HealthBar").GetComponent<HealthBar>();
			healthBar.setHealth(currentHealth, maxHealth);
			// Nothing in this class turns the bar back on.
			healthBar.gameObject.SetActive(false);
		}
		if (hasAiAttack)
		{
			shootEffect = transform.Find("Shoot Effect");
			shootEffect.gameObject.SetActive(false);
			shootAudio = transform.Find("Shoot Audio");
			shootAudio.gameObject.SetActive(false);
		}
		
		enemies = GameObject.Find("Enemies").transform;
		
		if (canAnimate)
		{	
			InitAnimation();
			AnimPlay(idleAnimation);
		}
		
		bank = GameObject.Find("Bank").transform.GetComponent<Bank>();
	}
	
	void Update ()
	{
		if (!pause)
		{
			if (dead)
			{
				HandleDead();
			}
			else
			{
				if (hasAiAttack)
				{
					waitFireAtTarget += Time.deltaTime;
					waitFindNewTarget += Time.deltaTime;
					// A target killed by anyone drops the lock and returns to idle; the search
					// below then picks a new one when its timer allows.
					if (inRange && enemyHealth.dead)
					{
						inRange = false;
						AnimPlay(idleAnimation);
					}
					if (inRange && currentTarget != null)
					{
						HandleAttack();
					}
					else
					{
						if (waitFindNewTarget > maxWaitFindNewTarget)
						{
							FindNewTarget();
						}
						// HandleWander is empty, so an ally without a target stands still.
						HandleWander();
					}
				}
			}
		}
	}
	
	void HandleWander ()
	{
	}
	
	void HandleAttack ()
	{
		// Distance is rechecked every frame, so a target that leaves maxRange is dropped and the
		// next search waits for the timer.
		distance = Vector3.Distance(transform.position, currentTarget.position);
		if (distance > maxRange)
		{
			inRange = false;
			AnimPlay(idleAnimation);
		}
		else
		{
			transform.LookAt(currentTarget);
			// Example with speed 2: a shot lands when the timer passes 2 s and turns effect and
			// audio on; once the timer passes 1 s they go off again, and stoppedShootEffect limits
			// that to once per shot.
			if (waitFireAtTarget > speed)
			{
				enemyHealth.TakeDamage(damage, false, transform);
				waitFireAtTarget = 0;
				shootAudio.gameObject.SetActive(true);
				shootEffect.gameObject.SetActive(true);
				stoppedShootEffect = false;
			}
			if (!stoppedShootEffect && waitFireAtTarget > speed/2f)
			{
				shootAudio.gameObject.SetActive(false);
				shootEffect.gameObject.SetActive(false);
				stoppedShootEffect = true;
			}
		}
	}
	
	void HandleDead ()
	{
		// Example with deadDuration 15 and disappearSpeed 0.1: sinking starts at 7.5 s at 0.1 × 10
		// / 15 ≈ 0.067 units per second, about 0.5 units before destruction at 15 s.
		currentDeathCooldown += Time.deltaTime;
		if (!animationStopped && currentDeathCooldown >= stopDeathAnimation)
		{
			AnimStop ();
			animationStopped = true;
		}
		if (currentDeathCooldown > deadDuration/2)
		{
			sinkPosition = transform.position;
			sinkPosition.y -= Time.deltaTime * disappearSpeed * 10 / deadDuration;
			transform.position = sinkPosition;
		}
	}
	
	void FindNewTarget ()
	{
		// Only children of Enemies closer than maxRange qualify and the nearest wins;
		// currentTarget stays null when none do.
		bestDistance = 100000;
		currentTarget = null;
		waitFindNewTarget = Random.value;
		for (i = 0; i < enemies.transform.childCount; i++)
		{
			potentialTarget = enemies.transform.GetChild(i);
			distance = Vector3.Distance(transform.position, potentialTarget.position);
			if (distance < maxRange)
			{
				if (distance < bestDistance)
				{
					currentTarget = potentialTarget;
					bestDistance = distance;
				}
			}
		}
		if (currentTarget)
		{
			inRange = true;
			enemyHealth = currentTarget.GetComponent<EnemyHealth>();
			AnimPlay(attackAnimation);
			// Capping the timer at speed makes the first shot fire on the next attack frame
			// instead of after a full interval.
			if (waitFireAtTarget > speed)
			{
				waitFireAtTarget = speed;
			}
		}
	}
	
	void Death ()
	{
		// Death is reached only from the self-managed health path, so healthBar and
		// destroyedAllies are set.
		Instantiate(destroyedPrefab, transform.position, destroyedPrefab.rotation);
		transform.parent = destroyedAllies;
		// Bank staff counts change only when a Game Flow object exists.
		if (GameObject.Find("Game Flow"))
		{
			bank.soldiers--;
			bank.totalStaff--;
		}
		dead = true;
		Destroy (gameObject, deadDuration);
		AnimStop();
		AnimPlay(dieAnimation);
		healthBar.gameObject.SetActive(false);
		// Shoot audio and effect are only looked up for a unit with AI attack.
		if (hasAiAttack)
		{
			shootAudio.gameObject.SetActive(false);
			shootEffect.gameObject.SetActive(false);
		}
		stoppedShootEffect = true;
	}
	
	private void InitAnimation ()
	{	
		if (!allyAnimation)
		{
			allyAnimation = GetComponentInChildren<Animation>();
		}
		allyAnimation.wrapMode = WrapMode.Loop;
		// A value of 0 or less keeps the clip's own speed; only idle has a nonzero default.
		if (attackAnimationSpeed > 0)
		{
			allyAnimation[attackAnimation].speed = attackAnimationSpeed;
		}
		if (dieAnimationSpeed > 0)
		{
			allyAnimation[dieAnimation].speed = dieAnimationSpeed;
		}
		if (runAnimationSpeed > 0)
		{
			allyAnimation[runAnimation].speed = runAnimationSpeed;
		}
		if (idleAnimationSpeed > 0)
		{
			allyAnimation[idleAnimation].speed = idleAnimationSpeed;
		}
		
		
	}
	
	private void AnimStop ()
	{
		if (canAnimate)
		{
			if (!useAnimator)
			{
				allyAnimation.Stop();
			}
		}
	}
	
	private void AnimStart ()
	{
		if (canAnimate)
		{
			if (!useAnimator)
			{
				allyAnimation.Play();
			}
		}
	}
	
	private void AnimPlay (string anim)
	{
		if (canAnimate)
		{
			if (!useAnimator)
			{
				allyAnimation.Play(anim);
			}
		}
	}
	
	private float AnimLength ()
	{
		// Returns 1 when no legacy Animation is in use, otherwise the length in seconds of its
		// default clip.
		if (useAnimator || !canAnimate)
		{
			return 1;
		}
		else
		{
			return allyAnimation.clip.length;
		}
	}
}
