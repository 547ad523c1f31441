/*
 * Drives a freshly loaded Level1 scene to check missions end to end: fixed, random and infinite
 * waves and the wave log, enemies walking and escaping the path, armour, health and kill rewards,
 * minions, resurrection, eating, screaming, slows and damage over time, selection, soldiers, magic
 * missiles and losing a mission. xUnit builds a new instance for each test, so the constructor
 * reloads the scene every time. Tests edit a mission's SpawnEnemies fields before StartMission
 * switches its waves on, or place enemies and towers directly with Enemy and Tower. Simulated time
 * moves only through Run's wait commands and Until's Engine.Step calls, so every timing in the
 * assertions is on that clock.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	/// <summary>
	/// Fetched once per test by the constructor. gameFlow.waves holds one SpawnEnemies per mission,
	/// indexed from zero, so mission 1 is waves[0].
	/// </summary>
	GameFlow gameFlow;
	Bank bank;

	public MissionTests()
	{
		// The short wait lets the scene's start-up run before its components are fetched.
		Engine.LoadScene("Level1");
		Run("wait 0.1");
		gameFlow = Object("Game Flow").GetComponent<GameFlow>();
		bank = Object("Bank").GetComponent<Bank>();
	}

	/// <summary>
	/// Zero-based: Waves(4) is mission 5, whose enemyPrefab list supplies the enemy kinds the other
	/// tests borrow.
	/// </summary>
	SpawnEnemies Waves(int mission) => gameFlow.waves[mission];
	Transform Child(string parent, int i) => Object(parent).transform.GetChild(i);
	int Count(string parent) => Object(parent).transform.childCount;
	/// <summary>
	/// Returns the most recently added child, or null when the parent has none.
	/// </summary>
	Transform Last(string parent) => Object(parent).transform.Cast<Transform>().LastOrDefault();
	/// <summary>
	/// Transform.Find with a plain name searches direct children only.
	/// </summary>
	bool Has(string parent, string name) => Object(parent).transform.Find(name) != null;

	// Mission m's waves switched on as the map does: its start story, then the story's end.
	void StartMission(int m)
	{
		gameFlow.StartMission(m);
		gameFlow.FinishedStory();
	}

	// Runs frames until done() or seconds pass; true when done.
	static bool Until(System.Func<bool> done, float seconds)
	{
		// Each pass advances one frame of 0.02 simulated seconds, so a limit of 2 allows about 100
		// frames. done is checked once more after the loop, so a condition met on the last frame
		// still counts.
		for (float t = 0; t < seconds && !done(); t += 0.02f) Engine.Step();
		return done();
	}

	// A kind of mission 5's list (zombie, orc, carrion feeder, howler, revenant, brood mother) at (x, z),
	// walking mission path+1's path from waypoint `from`, with no random spread; setup runs before it starts.
	EnemyHealth Enemy(int kind, float x, float z, int from = 0, System.Action<EnemyHealth> setup = null, int path = 0)
	{
		// The prefab always comes from mission 5's list, while the path may belong to another
		// mission through its Waypoints child.
		Transform t = (Transform)UnityEngine.Object.Instantiate(Waves(4).enemyPrefab[kind], new Vector3(x, 0, z), Quaternion.identity);
		WaypointProgressTracker tracker = t.GetComponent<WaypointProgressTracker>();
		tracker.SetCircuit(Waves(path).transform.Find("Waypoints").GetComponent<WaypointCircuit>());
		tracker.Reset(from);
		EnemyHealth e = t.GetComponent<EnemyHealth>();
		// Being under Enemies is what makes the enemy visible to Count("Enemies"),
		// Child("Enemies", i) and Last("Enemies").
		e.SetParent(Object("Enemies").transform);
		e.disableRandom = true;
		// setup runs before the first Step, so the speed, health or flags it sets are in place
		// before the enemy's first frame.
		if (setup != null) setup(e);
		Engine.Step();
		return e;
	}

	// A gun tower of the build menu, placed as BuyTower does but switched off.
	TurretAim Tower(float x, float z)
	{
		Transform prefab = Object("Buy Tower Menu").GetComponent<BuyTowerMenu>().towerPrefabs[0];
		Transform t = (Transform)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);
		// The tower is placed under Towers like a bought one. A test that needs it firing calls
		// SwitchEnable(true).
		t.parent = Object("Towers").transform;
		return t.GetComponent<TurretAim>();
	}

	[Fact]
	public void FixedWavesSpawnEachPrefabAtItsCooldownsAndTheLastEndsTheMission()
	{
		// Mission 1 becomes two fixed waves: two zombies one second apart after a two-second wave
		// cooldown, then one orc after three. All times below are cumulative from StartMission.
		SpawnEnemies w = Waves(0);
		w.enemyPrefab = new[] { Waves(4).enemyPrefab[0], Waves(4).enemyPrefab[1] };
		w.amount = new[] { 2, 1 };
		w.cooldownEnemies = new[] { 1f, 1f };
		w.cooldownWave = new[] { 2f, 3f };
		StartMission(0);
		// At 1.9 s the first cooldownWave of 2 s has not run out. By 2.1 s the first zombie is out
		// and the log names its wave.
		Run("wait 1.9");
		Assert.Equal(0, Count("Enemies"));
		string screen = Run("wait 0.2", "show");
		Assert.Contains("Wave 1: 2 x Zombie\nNext: 1 x Orc", screen);
		Assert.Equal(1, Count("Enemies"));
		// At 3.1 s the second zombie follows, cooldownEnemies[0] of one second later.
		Run("wait 1");
		Assert.Equal(new[] { "Zombie(Clone)", "Zombie(Clone)" }, Object("Enemies").transform.Cast<Transform>().Select(t => t.name));
		Assert.False(gameFlow.endStories[0].gameObject.activeSelf);
		// By 6.1 s the orc wave is out. No wave follows it, so enemyName reads Victory and mission
		// 1's end story is already on.
		Assert.Contains("Wave 2: 1 x Orc\nNext: Victory", Run("wait 3", "show"));
		Assert.Equal("Orc(Clone)", Child("Enemies", 2).name);
		Assert.Equal("Victory", w.enemyName);
		Assert.True(gameFlow.endStories[0].gameObject.activeSelf);
		// Five more seconds add nothing: the list is spent, so the count stays at three.
		Run("wait 5");
		Assert.Equal(3, Count("Enemies"));
	}

	[Fact]
	public void TheWaveLogShowsEachWaveUnderItsOwnNumberAndVictoryBeforeTheEnd()
	{
		SpawnEnemies w = Waves(0);
		w.enemyPrefab = new[] { Waves(4).enemyPrefab[0], Waves(4).enemyPrefab[1] };
		w.amount = new[] { 1, 2 };
		w.cooldownEnemies = new[] { 1f, 1f };
		w.cooldownWave = new[] { 1f, 1f };
		// Untimed, the waves start all the same.
		w.waveDuration = 0;
		StartMission(0);
		// At 1.1 s the zombie wave is logged as wave 1, with the orcs as next. One second later
		// the orcs are wave 2, with Victory next because they are the last entry.
		Assert.Contains("Wave 1: 1 x Zombie\nNext: 2 x Orc", Run("wait 1.1", "show"));
		Assert.Contains("Wave 2: 2 x Orc\nNext: Victory", Run("wait 1", "show"));
	}

	[Fact]
	public void RandomWavesFollowARisingDifficultyAndEndWithTheBoss()
	{
		SpawnEnemies w = Waves(4);
		// Pinning both waits to one second fixes the random gaps, so the whole mission fits within
		// the 80 s limit below.
		w.minWait = w.maxWait = 1;
		StartMission(4);
		List<string> names = new List<string>();
		Assert.True(Until(() =>
		{
			// enemyName is sampled every frame. "None" and repeats are dropped, so names keeps one
			// entry per wave.
			if (w.enemyName != "None" && (names.Count == 0 || names.Last() != w.enemyName)) names.Add(w.enemyName);
			return w.enemyName == "Victory";
		}, 80));
		// Each wave takes a kind below its rising target of which maxSpawn + 1 pass it: the light kinds (80 to
		// 120) first, the orc (250) last; the boss wave ends as it spawns.
		Assert.Equal(new[] { "Zombie", "Carrion Feeder", "Howler", "Orc", "Victory" }, names);
		Assert.Contains("Wave 4: 1 x Boss\nNext: Victory", Run("show"));
		// The boss spawned by the fourth wave carries the boss flag, and mission 5's end story is
		// on.
		EnemyHealth boss = Object("Boss(Clone)").GetComponent<EnemyHealth>();
		Assert.True(boss.boss);
		Assert.Contains("Boss wave!", Object("Log").GetComponent<Log>().text);
		Assert.True(gameFlow.endStories[4].gameObject.activeSelf);
	}

	[Fact]
	public void InfiniteWavesRaiseTheEpisodeAndTheEnemiesHealthInsteadOfEnding()
	{
		SpawnEnemies w = Waves(0);
		// With infiniteMode the last wave starts a new episode instead of ending the mission,
		// which is why endStories[0] stays off below.
		w.infiniteMode = true;
		w.enemyPrefab = new[] { Waves(4).enemyPrefab[0], Waves(4).enemyPrefab[1] };
		w.amount = new[] { 1, 1 };
		w.cooldownEnemies = new[] { 1f, 1f };
		w.cooldownWave = new[] { 1f, 1f };
		StartMission(0);
		// With one zombie and one orc a second apart, the list comes round within five seconds.
		Assert.True(Until(() => w.episode == 2, 5));
		Assert.Equal(1, w.currentWave);
		// The orc from episode 1 keeps its base 150 max health.
		Assert.Equal(150, Child("Enemies", 1).GetComponent<EnemyHealth>().maxHealth);
		Assert.True(Until(() => Count("Enemies") == 3, 3));
		// episodeMultiplier x episode^3 = 2 x 8
		EnemyHealth orc = Child("Enemies", 2).GetComponent<EnemyHealth>();
		// 2400 and 1600 are the orc's base 150 health and 100 armour, each multiplied by 16.
		Assert.Equal(2400, orc.currentHealth);
		Assert.Equal(1600, orc.currentArmour);
		Assert.False(gameFlow.endStories[0].gameObject.activeSelf);
	}

	[Fact]
	public void TheBossWaveOfInfiniteModeIsLoggedAsTheBoss()
	{
		// Mission 11, waves[10], is switched on as shipped and run until its episode turns to 2.
		// Its boss wave is logged as the last one, with Victory as next, even though the mission
		// goes on.
		StartMission(10);
		Assert.True(Until(() => Waves(10).episode == 2, 200));
		Assert.Contains("Wave 6: 1 x Boss\nNext: Victory", Run("show"));
	}

	[Fact]
	public void AnEnemyWalkingThePathEscapesAndAMissileFallsOnARandomTower()
	{
		// A thousand-second first wave keeps mission 1's own enemies out of the test.
		Waves(0).cooldownWave[0] = 1000;
		StartMission(0);
		TurretAim tower = Tower(-20, 0);
		// Just short of the escape it has traveled too little: it passes on.
		EnemyHealth early = Enemy(0, 57, -25, 6);
		Run("wait 0.5");
		Assert.True(early);
		UnityEngine.Object.Destroy(early.gameObject);
		// The last two legs of mission 1's path: down to (35, -25), then east to the escape at (60, -25).
		EnemyHealth e = Enemy(0, 35, -10, 5, x => x.speed = 20);
		Run("wait 0.5");
		Assert.Equal(35, e.transform.position.x, 1);
		Assert.True(e.transform.position.z < -18);
		Assert.Equal(10, e.traveled, 0);
		// Another half second takes it past the corner at (35, -25) onto waypoint 6, heading east.
		Run("wait 0.5");
		Assert.Equal(6, e.GetComponent<WaypointProgressTracker>().progressNum);
		Assert.True(e.transform.position.x > 38);
		// Reaching the escape removes the enemy and launches a missile, which starts high above
		// the map.
		Assert.True(Until(() => !e, 2));
		Assert.Contains("Missile aiming at Tower: 1", Object("Log").GetComponent<Log>().text);
		Assert.True(GameObject.Find("Missile(Clone)").transform.position.y > 5);
		Run("wait 1");
		// One second later the missile has struck: 20 damage to the tower, an explosion left
		// behind, and the missile gone.
		Assert.Equal(20, tower.damageTaken);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Assert.Null(GameObject.Find("Missile(Clone)"));

		// With the tower destroyed, the next escape ends the game.
		tower.DestroyTower();
		e = Enemy(0, 44, -25, 6, x => x.speed = 20);
		Assert.True(Until(() => !e, 2));
		Assert.Contains("[Game Over] GAME OVER", Run("show"));
		Assert.EndsWith("Game Over!", Object("Log").GetComponent<Log>().text);
	}

	[Fact]
	public void HitsBreakArmourThenHealthAndAKillPaysSharesXpAndLeavesAGrave()
	{
		TurretAim a = Tower(-60, 35), b = Tower(-55, 35);
		Waves(0).episode = 2;
		// An orc (kind 1) with 150 health and 100 armour. deadDuration 3 sets how long its body
		// lasts before the grave.
		EnemyHealth e = Enemy(1, -60, 25, 0, x => x.deadDuration = 3);
		Transform armourBar = e.transform.Find("ArmourBar"), healthBar = e.transform.Find("HealthBar");
		// Armour takes the hit first: 100 - 60 = 40, so the bar scales to 40 / 100 = 0.4. Health
		// is untouched, and the floating number shows 60 in white.
		e.TakeDamage(60, false, a.transform);
		Assert.Equal(40, e.currentArmour);
		Assert.Equal(150, e.currentHealth);
		Assert.True(armourBar.gameObject.activeSelf);
		Assert.Equal(0.4f, armourBar.localScale.x, 3);
		// The floating damage number is UI-Mission's first child.
		TextMesh number = Child("UI-Mission", 0).GetComponent<TextMesh>();
		Assert.Equal("60", number.text);
		Assert.Equal(Color.white, number.color);
		// Breaking the armour wastes the rest of the hit, swaps the model and stuns.
		e.TakeDamage(50, false, a.transform);
		Assert.False(e.hasArmour);
		Assert.False(armourBar.gameObject.activeSelf);
		Assert.False(e.withArmour.gameObject.activeSelf);
		Assert.True(e.withoutArmour.gameObject.activeSelf);
		Assert.Equal(1, e.currentSlowDegrade);
		Assert.Equal(150, e.currentHealth);
		// Two seconds let the stun from the armour break wear off.
		Run("wait 2");
		Assert.False(e.slowed);
		// Now health takes it: 150 - 50 = 100, so the bar scales to 100 / 150 = 2/3, and the
		// newest number is red.
		e.TakeDamage(50, false, a.transform);
		Assert.Equal(100, e.currentHealth);
		Assert.Equal(2f / 3, healthBar.localScale.x, 3);
		Assert.True(healthBar.gameObject.activeSelf);
		Assert.Equal(Color.red, Last("UI-Mission").GetComponent<TextMesh>().color);
		// A critical hit pays a credit and stuns for at least a second.
		float credits = bank.credits;
		e.TakeDamage(10, true, a.transform);
		Assert.Equal(credits + 1, bank.credits);
		Assert.Equal(1, e.currentSlowDegrade);
		// The kill in episode 2 pays floor(150 / 10 / 4) + 1; half of 150 is shared by the two towers.
		e.TakeDamage(500, false, a.transform);
		Assert.Equal(credits + 5, bank.credits);
		// b dealt none of the damage, so its 37.5 comes only from the shared half.
		Assert.Equal(37.5f, b.xp);
		// A dead enemy returns false from TakeDamage and pays nothing more.
		Assert.False(e.TakeDamage(10, false, a.transform));
		Assert.Equal(credits + 5, bank.credits);
		Assert.Equal("Destroyed", e.tag);
		Assert.Equal(Object("Destroyed Enemies").transform, e.transform.parent);
		Assert.False(e.collider.enabled);
		// At 2.2 s the body is sinking below the ground. At 3 s, its deadDuration, it is destroyed
		// and the gold grave appears under Loot.
		Run("wait 2.2");
		Assert.True(e.transform.position.y < 0);
		Assert.False(Has("Loot", "Gold Grave(Clone)"));
		Run("wait 0.8");
		Assert.False(e);
		Assert.True(Has("Loot", "Gold Grave(Clone)"));
	}

	[Fact]
	public void MinionSpawnersLiveMinionsAndResurrecters()
	{
		Tower(-40, 35);
		// A stationary zombie that spawns minions on death. The riser is a stationary revenant
		// (kind 4) with a three-second deadDuration.
		EnemyHealth spawner = Enemy(0, -60, 25, 0, x => { x.spawnsMinions = x.minonHealthBoost = true; x.speed = 0; });
		EnemyHealth brood = Enemy(5, -50, 25);
		EnemyHealth riser = Enemy(4, -45, 25, 0, x => { x.deadDuration = 3; x.speed = 0; });
		spawner.TakeDamage(1000, false, null);
		riser.TakeDamage(1000, false, null);
		Run("wait 1.5");
		EnemyHealth[] minions = Object("Enemies").transform.Cast<Transform>().Where(t => t.name == "Zombie Spawn(Clone)").Select(t => t.GetComponent<EnemyHealth>()).ToArray();
		// Three from the dead spawner, each with a third of its health, sent at the tower.
		Assert.Equal(3, minions.Length);
		// 100 / 3 is the zombie's 100 max health split three ways.
		Assert.Equal(100f / 3, minions[0].maxHealth, 3);
		Assert.True(minions[0].enraged && minions[2].enraged);
		Run("wait 0.8");
		// The resurrecter rises after two thirds of deadDuration, at full health, stunned; its second death is final.
		Assert.False(riser.dead);
		Assert.Equal("Enemy", riser.tag);
		Assert.Equal(100, riser.currentHealth);
		Assert.Equal(1, riser.currentSlowDegrade);
		// The brood mother stops every three seconds while two minions come out onto the path.
		Run("wait 1");
		Assert.Equal(1, brood.currentSlowDegrade);
		Run("wait 0.6");
		Assert.Equal(5, Object("Enemies").transform.Cast<Transform>().Count(t => t.name == "Zombie Spawn(Clone)"));
		Assert.False(Last("Enemies").GetComponent<EnemyHealth>().enraged);
		Assert.Equal(1, Last("Enemies").GetComponent<WaypointProgressTracker>().progressNum);
		Run("wait 2");
		// Still under Enemies after rising, the riser is killed again. Three seconds later it is
		// gone and a plain grave lies under Loot.
		Assert.Equal(Object("Enemies").transform, riser.transform.parent);
		riser.TakeDamage(1000, false, null);
		Run("wait 3");
		Assert.False(riser);
		Assert.True(Has("Loot", "Grave(Clone)"));
	}

	[Fact]
	public void AResurrecterRisingWhileBitingATowerBitesThatTower()
	{
		TurretAim bitten = Tower(-60, 25), other = Tower(-20, 35);
		// A stationary revenant half a unit from bitten, sent to find a tower.
		EnemyHealth e = Enemy(4, -60, 25.5f, 0, x => { x.deadDuration = 3; x.speed = 0; });
		e.FindNewTower();
		Assert.True(Until(() => bitten.damageTaken > 0, 3));
		e.TakeDamage(1000, false, null);
		// It dies mid-bite and rises within the five seconds. Its later bites still land on
		// bitten, never on the farther tower.
		float bites = bitten.damageTaken;
		Run("wait 5");
		Assert.True(bitten.damageTaken > bites);
		Assert.Equal(0, other.damageTaken);
	}

	[Fact]
	public void AnEaterSmellsACorpseEatsItHealsSpawnsAndEnrages()
	{
		Tower(-40, 35);
		EnemyHealth corpse = Enemy(0, -50, 25, 0, x => x.speed = 0);
		// The dead zombie is the corpse. It is reparented under Loot, which is checked at 0.3 s.
		corpse.TakeDamage(1000, false, null);
		EnemyHealth eater = Enemy(2, -53, 25);
		eater.currentHealth = 50;
		Run("wait 0.3");
		Assert.Equal(10, eater.speed);
		Assert.Equal(Object("Loot").transform, corpse.transform.parent);
		Assert.True(Until(() => eater.eating, 1));
		Run("wait 4.1");
		// A quarter of maxHealth over the four seconds of eating.
		Assert.Equal(80, eater.currentHealth, 0);
		Assert.True(eater.enraged);
		Assert.Equal("Zombie Spawn(Clone)", Last("Enemies").name);
	}

	[Fact]
	public void AScreamerHealsAndSpeedsUpTheEnemiesNearIt()
	{
		EnemyHealth screamer = Enemy(3, -60, 25, 0, x => x.speed = 0);
		// near is 10 units from the screamer and far is 20.
		EnemyHealth near = Enemy(0, -50, 25, 0, x => x.speed = 0.1f), far = Enemy(0, -40, 25, 0, x => x.speed = 0.1f);
		near.currentHealth = far.currentHealth = 50;
		Run("wait 1.1");
		Assert.True(screamer.screaming);
		Assert.True(screamer.transform.Find("Scream Sound").gameObject.activeSelf);
		// Within the scream, near heals 50 → 75 and its speed doubles from 0.1 to 0.2, while far
		// is untouched.
		Assert.Equal(75, near.currentHealth);
		Assert.Equal(0.2f, near.GetComponentInChildren<SeekerMissile>().speed, 3);
		Assert.Equal(50, far.currentHealth);
		Run("wait 2");
		Assert.False(screamer.screaming);
		// Two seconds later the scream is over and near's speed is back to 0.1.
		Assert.Equal(0.1f, near.GetComponentInChildren<SeekerMissile>().speed, 3);
	}

	[Fact]
	public void SlowsStunsAndDamageOverTime()
	{
		EnemyHealth e = Enemy(0, -60, 25, 0, x => x.speed = 10);
		SeekerMissile seeker = e.GetComponentInChildren<SeekerMissile>();
		e.Slow(0.5f, 1);
		e.Slow(0.5f, 1);
		// Two equal 0.5 slows leave speed at 5, not 2.5. A 0.2 slow on top then gives 4, which is
		// 10 × 0.5 × 0.8.
		Assert.Equal(5, seeker.speed);
		e.Slow(0.2f, 1);
		Assert.Equal(4, seeker.speed);
		Run("wait 1.1");
		Assert.Equal(10, seeker.speed);
		e.Slow(1, 1);
		e.Slow(0.5f, 5);
		// A full slow of 1 brings speed to 0.
		Assert.Equal(0, seeker.speed);
		Run("wait 1.1");
		Assert.Equal(10, seeker.speed);
		// 20 damage in 5 ticks over a second on 10 health: the third tick kills, the tower gets the kill,
		// xp for the 10 health taken, and its share of the kill.
		TurretAim tower = Tower(-60, 35);
		e.maxHealth = e.currentHealth = 10;
		// towerPrefabs[2]'s dotPrefab is the effect. 20 damage in 5 ticks over one second is 4
		// every 0.2 s.
		e.Dot(Object("Buy Tower Menu").GetComponent<BuyTowerMenu>().towerPrefabs[2].GetComponent<TurretAim>().dotPrefab, 20, 1, 5, false, tower);
		Run("wait 0.5");
		// At 0.5 s two ticks have landed: 10 - 2 × 4 = 2. The third, at 0.6 s, kills.
		Assert.Equal(2, e.currentHealth, 3);
		Run("wait 0.2");
		Assert.True(e.dead);
		Assert.Equal(1, tower.kills);
		Assert.Equal(10 + 5, tower.xp, 3);
	}

	[Fact]
	public void AClickedEnemyIsSelectedAndTowersInRangeFocusIt()
	{
		TurretAim tower = Tower(-50, 30);
		// With no critical hits there are no stuns or credits to disturb the health checks.
		tower.critChance = 0;
		tower.SwitchEnable(true);
		// near is 5 units from the tower and far is about 9.4, so unprompted the tower shoots near
		// only.
		EnemyHealth near = Enemy(0, -50, 25, 0, x => x.speed = 0), far = Enemy(0, -42, 25, 0, x => x.speed = 0);
		Run("wait 1");
		Assert.True(near.currentHealth < 100);
		Assert.Equal(100, far.currentHealth);
		// The two clicks select far. The tower then shoots only far, although near is closer.
		Run("click 280 645", "click 280 645");
		Assert.Equal("EnemySelected", far.tag);
		Assert.True(far.transform.Find("Selected").gameObject.activeSelf);
		float health = near.currentHealth;
		Run("wait 1");
		Assert.Equal(health, near.currentHealth);
		Assert.True(far.currentHealth < 100);
	}

	[Fact]
	public void SoldiersSpawnApartShootTheNearestEnemyAndDie()
	{
		AllyHealth[] allies = Object("Allies").GetComponentsInChildren<AllyHealth>();
		Assert.Equal(2, allies.Length);
		// near is 10 units closer than far to the soldiers' area. Only near loses health: 20 by
		// 2.5 s, 40 by 4.5 s.
		EnemyHealth near = Enemy(0, -30, 0, 0, x => x.speed = 0), far = Enemy(0, -30, -10, 0, x => x.speed = 0);
		Run("wait 2.5");
		Assert.Equal(80, near.currentHealth);
		Assert.Equal(100, far.currentHealth);
		Run("wait 2");
		Assert.Equal(60, near.currentHealth);
		allies[0].deadDuration = 2;
		int staff = bank.totalStaff;
		// A 10-damage hit kills the soldier. It moves under Destroyed Allies at once, and the bank
		// drops it from soldiers and totalStaff.
		allies[0].TakeDamage(10, null);
		Assert.Equal(Object("Destroyed Allies").transform, allies[0].transform.parent);
		Assert.Equal(1, bank.soldiers);
		Assert.Equal(staff - 1, bank.totalStaff);
		// At 1.5 s it is sinking. Just after its two-second deadDuration it is destroyed.
		Run("wait 1.5");
		Assert.True(allies[0].transform.position.y < 0);
		Run("wait 0.6");
		Assert.False(allies[0]);
		// At most soldierCap of the bank's soldiers, no two within half a unit on both axes.
		bank.soldiers = 30;
		GameObject spawner = Object("Spawn Allies");
		// Switching Spawn Allies off and on makes it spawn again. Skip(1) leaves out the soldier
		// that survived, which leaves the 20 new ones out of the 30 requested.
		spawner.SetActive(false);
		spawner.SetActive(true);
		Vector3[] spots = Object("Allies").transform.Cast<Transform>().Skip(1).Select(t => t.position).ToArray();
		Assert.Equal(20, spots.Length);
		for (int i = 0; i < 20; i++)
			for (int j = 0; j < i; j++)
				Assert.False(Mathf.Abs(spots[i].x - spots[j].x) < 0.5f && Mathf.Abs(spots[i].z - spots[j].z) < 0.5f);
		// With the first-person damage handler the damage goes to it.
		Transform soldier = Object("Spawn Allies").GetComponent<SpawnAllies>().allyPrefab;
		AllyHealth player = ((Transform)UnityEngine.Object.Instantiate(soldier)).GetComponent<AllyHealth>();
		player.useFPPlayerDamageHandler = true;
		vp_FPPlayerDamageHandler handler = player.GetComponent<vp_FPPlayerDamageHandler>();
		Run("wait 0.1");
		// The 3 damage goes to the handler, 10 → 7, while AllyHealth's own health stays 10.
		player.TakeDamage(3, null);
		Assert.Equal(7, handler.CurrentHealth);
		Assert.Equal(10, player.currentHealth);
		// Without AI attack it has no shoot effects, and dies all the same.
		AllyHealth guard = ((Transform)UnityEngine.Object.Instantiate(soldier)).GetComponent<AllyHealth>();
		guard.hasAiAttack = false;
		Run("wait 0.1");
		guard.TakeDamage(10, null);
		Assert.Equal(Object("Destroyed Allies").transform, guard.transform.parent);
	}

	[Fact]
	public void MagicMissilesHitTheSelectedOrFurthestEnemyForManaAndTheBankLevelsTheCommander()
	{
		// first has 1000 health and has traveled farther, so it counts as the furthest enemy.
		EnemyHealth first = Enemy(0, -60, 25, 0, x => x.maxHealth = 1000), second = Enemy(0, -55, 25);
		first.traveled = 50;
		Run("wait 0.5", "button MagicMissile");
		Log log = Object("Log").GetComponent<Log>();
		// One missile at wisard level 1. Its damage is one of 200, 300 or 400, and casting gives
		// the first leader xp point.
		Assert.Matches("\nMega Missile-1: [234]00 dam\nLeader xp: 1/100$", log.text);
		Assert.Equal(75, bank.mana, 0);
		FindEnemy missile = Last("Projectiles").GetComponent<FindEnemy>();
		Assert.Equal(first.transform, missile.target);
		float damage = missile.damage;
		Assert.True(Until(() => !missile, 3));
		Assert.Equal(1000 - damage, first.currentHealth);
		// The hit adds another xp point, making 2.
		Assert.Equal(2, bank.wisardXp);
		// More missiles with the commander's level, at most 5, all at the selected enemy.
		bank.wisardLvl = 12;
		second.Selected(true);
		Run("wait 0.5", "button MagicMissile");
		Assert.Contains("Mega Missile-5", log.text);
		Assert.DoesNotContain("Mega Missile-6", log.text);
		Assert.All(Object("Projectiles").transform.Cast<Transform>(), t => Assert.Equal(second.transform, t.GetComponent<FindEnemy>().target));
		// A cast gives one xp point, whatever the number of missiles.
		Assert.Equal(3, bank.wisardXp);
		bank.mana = 20;
		bank.manaRegen = 0;
		string before = log.text;
		Run("wait 0.5", "button MagicMissile");
		// With 20 mana and no regeneration nothing is cast, so the log is unchanged.
		Assert.Equal(before, log.text);
		// Regeneration, the commander's level-up, the sound of credits spent.
		bank.manaRegen = 1;
		bank.wisardXp = 100;
		Run("wait 1");
		// xp 100 reaches nextLvlXp, so the level rises to 13, nextLvlXp becomes 100 + 13 × 100 =
		// 1400 and manaRegen becomes 1.1. Over the second, 20 mana grows to about 21.
		Assert.Equal(13, bank.wisardLvl);
		Assert.Equal(100 + 13 * 100, bank.nextLvlXp);
		Assert.Equal(1.1f, bank.manaRegen, 3);
		Assert.Equal(21, bank.mana, 0);
		bank.credits -= 5;
		Run("wait 0.1");
		// Spending 5 credits plays no sound, while spending 6 does.
		Assert.False(bank.audio.isPlaying);
		bank.credits -= 6;
		Run("wait 0.1");
		Assert.True(bank.audio.isPlaying);
	}

	[Fact]
	public void MagicMissilesNumberWithTheLevelAndOneWhoseEnemyDiesOnTheWayHitsNothing()
	{
		EnemyHealth e = Enemy(0, -60, 25);
		e.traveled = 50;
		bank.wisardLvl = 2;
		Run("wait 0.5", "button MagicMissile");
		// At level 2 two missiles are cast.
		Assert.Equal(2, Count("Projectiles"));
		e.TakeDamage(1000, false, null);
		Run("wait 3");
		// Both targets die before impact, so only the cast's xp point is counted.
		Assert.Equal(1, bank.wisardXp);
	}

	[Fact]
	public void EnemiesSentByTheObjectiveKillTheNearestAlliesAndTowerThenTheMissionIsLost()
	{
		Waves(2).cooldownWave[0] = 1000;
		StartMission(2);
		TurretAim tower = Tower(-20, -10);
		tower.health = 5;
		// Mission 3's path runs south through the objective at (-30, -5).
		EnemyHealth e = Enemy(0, -30, 4, 2, x => x.maxHealth = 1000, 2), walker = Enemy(0, -60, 25);
		// Passing the objective enrages e, which then kills every soldier and the 5-health tower.
		Assert.True(Until(() => e.enraged, 2));
		Assert.True(Until(() => bank.soldiers == 0, 10));
		Assert.Equal(0, Count("Allies"));
		Assert.True(e.enraged);
		Assert.True(Until(() => !tower, 10));
		Run("wait 0.1");
		Log log = Object("Log").GetComponent<Log>();
		// Losing switches mission 3's waves off. Three seconds later the walker is gone too, and
		// the loss is logged only once.
		Assert.EndsWith("Mission 3 lost!", log.text);
		Assert.False(Waves(2).gameObject.activeSelf);
		Run("wait 3");
		Assert.False(walker);
		Assert.Single(log.text.Split('\n'), l => l.EndsWith("lost!"));
	}
}
