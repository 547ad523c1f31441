/*
 * Exercises Level1's tower gameplay from start to finish: buying and placing towers, unlocking,
 * targeting, hit effects, ammo, selling, repairing, upgrading, loot pickup and module installs.
 * Each fact loads the scene and drives it with scripted Run commands: gui buttons, screen clicks
 * and pointer moves, keys, waits, and show, whose returned screen text is searched. It then checks
 * fields, positions and sounds on objects found by name. Place goes through the shop for an exact
 * price. On and Enemy instead spawn a tower or a still enemy directly, and Stats pins min and max
 * values so hits are predictable.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TowerTests : GameTest
{
	// Camera at (0,80,0): world (x, z) is screen (700 + 10x, 395 + 10z).
	const string Spot = "700 495", Elsewhere = "300 395", OnVehicle = "1200 45";

	static Bank Bank => Object("Bank").GetComponent<Bank>();
	static Transform Towers => Object("Towers").transform;
	static T Get<T>(string name) => Object(name).GetComponent<T>();
	/// <summary>
	/// A button is looked up as row/name under Menu Tower; the facts read its viewport position,
	/// below 1 when shown and above 1000 when parked away.
	/// </summary>
	static Transform MenuButton(string row, string name) => Object("Menu Tower").transform.Find(row + "/" + name);
	/// <summary>
	/// The parent's Error Sound playing is how the facts confirm that an action was refused.
	/// </summary>
	static bool Playing(string parent) => Object(parent).transform.Find("Error Sound").GetComponent<AudioSource>().isPlaying;

	// Level1 with its first zone's build spots shown.
	static void Load()
	{
		Engine.LoadScene("Level1");
		// Six seconds is enough for all three spots of zone 0 to appear, which happens at about
		// 1.7, 3.4 and 5.1 seconds.
		Run("wait 6");
	}

	// Buys a tower of the type with exactly its price in the bank, so no second one is held, and places it at the screen point.
	static TurretAim Place(string type, string at = Spot, float credits = 0)
	{
		// The bank gets the prefab's price plus any extra; with no extra it reads 0 after buying,
		// so the shop cannot hand over a second tower to hold.
		Bank.credits = Get<BuyTowerMenu>("Buy Tower Menu").towerPrefabs.First(p => p.name == type).GetComponent<TurretAim>().price + credits;
		Run("gui " + type, "click " + at, "wait 0.1");
		// The newest tower is always the last child of Towers.
		return Towers.GetChild(Towers.childCount - 1).GetComponent<TurretAim>();
	}

	[Fact]
	public void BoughtTowerIsPlacedOnAFreeSpotDroppedElsewhereAndCarriedByAVehicle()
	{
		Load();
		Run("gui Gun");
		Transform held = Towers.GetChild(0);
		// A freshly bought tower waits at a fixed point with the Cant Place marker beside it, and
		// the bank still reads 200 because payment is taken only on placement.
		Assert.Equal(new Vector3(-50, -2, -30), held.position);
		Assert.Equal(new Vector3(-53, -4, -30), Object("Cant Place").transform.position);
		Assert.Equal(200, Bank.credits);

		Run("click " + Spot);
		// The second child of Build Zone 0 is the spot under Spot.
		BuildArea spot = Object("Build Zone 0").transform.GetChild(1).GetComponent<BuildArea>();
		Assert.Equal(spot.transform.position, held.position);
		Assert.Equal(100, Bank.credits);
		Assert.False(spot.available);
		Assert.Equal(0, held.GetComponent<TurretAim>().zone);
		Assert.Contains("Gun placed in zone number 0", Debug.Lines);
		Assert.True(Object("Construct Sound").GetComponent<AudioSource>().isPlaying);

		// Still affordable: the next one is held at once; released away from a spot it is dropped for free.
		Transform next = Towers.GetChild(1);
		Run("click " + Elsewhere, "wait 0.1");
		// The destroyed tower compares as false through Unity's object equality, so dropping it
		// away from a spot costs nothing and leaves two towers.
		Assert.False(next);
		Assert.Equal(100, Bank.credits);
		Assert.Equal(2, Towers.childCount);

		// Placing on the vehicle charges the Gun's 100, and zone -1 marks a tower that belongs to
		// no build zone.
		Run("click " + OnVehicle, "wait 0.1");
		TurretAim onVehicle = Towers.GetChild(1).GetComponent<TurretAim>();
		Assert.Equal(0, Bank.credits);
		Assert.Equal(-1, onVehicle.zone);
		Assert.True(onVehicle.AttachedToVehicle());
		Object("Vehicle").transform.position += new Vector3(5, 0, 5);
		Run("wait 0.1");
		// The vehicle moved by (5, 0, 5), so the tower goes from (50, 0, -35) to (55, 0, -30) and
		// stays attached.
		Assert.Equal(new Vector3(55, 0, -30), onVehicle.transform.position);
		Assert.Equal(2, Towers.childCount);
		// With nothing held, the Cant Place marker is parked at y = -100.
		Assert.Equal(new Vector3(0, -100, 0), Object("Cant Place").transform.position);
	}

	[Fact]
	public void ASpotUnderAStandingTowerStaysTakenInTheNextMissionOfItsZone()
	{
		Load();
		Place("Gun");
		// Mission 1 chosen on the map and, standing in for its waves, won; mission 2 of the same zone chosen.
		Run("wait 2", "click 300 285", "gui [Y]es", "wait 0.2", "gui button", "gui button");
		Send("Game Flow", "FinishedMission");
		Run("gui button", "gui button", "wait 8", "click 380 385", "gui [Y]es", "wait 6");
		// A spot refusal shows as an unchanged bank: the 100 credits would have paid for a Gun.
		Bank.credits = 100;
		Run("gui Gun", "click " + Spot, "wait 0.1");
		Assert.Equal(100, Bank.credits);
	}

	[Fact]
	public void PressingATowerButtonWhileOneIsHeldDiscardsTheHeldOne()
	{
		Load();
		Run("gui Gun", "gui Rocket");
		// Only the Rocket remains; the Gun that was held before it is gone.
		Assert.Equal(new[] { "Rocket(Clone)" }, Towers.Cast<Transform>().Select(t => t.name));
	}

	[Fact]
	public void LockedTowersUnlockForBioAndUnaffordableOnesAreNotBought()
	{
		Load();
		BuyTowerMenu menu = Get<BuyTowerMenu>("Buy Tower Menu");
		Bank.credits = 50;
		// Fifty credits is below either price, so nothing is bought or held and no menu entry
		// stays selected.
		Run("gui Gun", "gui Laser", "wait 0.1");
		Assert.Equal(0, Towers.childCount);
		Assert.Equal(-1, menu.selected);

		// The Cannon is locked, so pressing it asks for bio instead of buying; the bank's 100 bio
		// minus 75 leaves 25.
		Assert.Contains("Unlock Cannon\nfor 75 bio ?", Run("gui Cannon", "wait 0.1", "show"));
		Run("gui [Y]es", "wait 0.2");
		Assert.True(menu.unlocked[1]);
		Assert.False(menu.unlockable[1]);
		Assert.Equal(25, Bank.bio);

		// With three unlocked the Laser costs (3 - 1) * 200 / 2 bio.
		menu.unlockable[2] = true;
		Assert.Contains("Unlock Laser\nfor 200 bio ?", Run("gui Laser", "wait 0.1", "show"));
		// The 200 bio asked for exceeds the 25 left, so the unlock is refused with the error sound
		// and the bio stays at 25.
		Run("gui [Y]es", "wait 0.2");
		Assert.True(Playing("Buy Tower Menu"));
		Assert.False(menu.unlocked[2]);
		Assert.Equal(25, Bank.bio);
	}

	[Fact]
	public void BuildSpotsAppearOneByOneInEachZoneChosen()
	{
		Engine.LoadScene("Level1");
		Transform zone = Object("Build Zone 0").transform;
		// Only active children count as shown spots.
		int Shown() => zone.Cast<Transform>().Count(s => s.gameObject.activeSelf);
		// The checks fall between appearances: none at 1.6 s, one by 1.8 s, two by 3.5 s and three
		// by 5.2 s.
		Run("wait 1.6");
		Assert.Equal(0, Shown());
		Run("wait 0.2");
		Assert.Equal(1, Shown());
		Run("wait 1.7");
		Assert.Equal(2, Shown());
		Run("wait 1.7");
		Assert.Equal(3, Shown());

		// Mission over: the spots hide; the next mission's zone shows its own spots again.
		BuyTower buyTower = Get<BuyTower>("Buy Tower");
		// HideBuildZone must run before SetBuildZone switches to the other zone, whose spots then
		// reappear one by one within six seconds.
		buyTower.HideBuildZone();
		Assert.Equal(0, Shown());
		zone = Object("Build Zone 1").transform;
		buyTower.SetBuildZone(zone);
		Run("wait 6");
		Assert.Equal(3, Shown());
	}

	// A tower of the type switched on at (x, z), as a level's own towers are, firing every 1 / speed seconds for damage.
	static TurretAim On(string type, float x, float z, float damage = 10, float speed = 2)
	{
		Transform prefab = Get<BuyTowerMenu>("Buy Tower Menu").towerPrefabs.First(p => p.name == type);
		TurretAim t = UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity).GetComponent<TurretAim>();
		// Parenting under Towers makes the tower count as one of the towers, and SwitchEnable
		// turns it on the way a placed tower would be.
		t.transform.parent = Towers;
		t.SwitchEnable(true);
		Stats(t, damage, speed);
		return t;
	}

	static void Stats(TurretAim t, float damage, float speed)
	{
		// With min equal to max and no crits, every shot does exactly the given damage at the
		// given rate.
		t.minDamage = t.maxDamage = damage;
		t.minFireSpeed = t.maxFireSpeed = speed;
		t.critChance = 0;
	}

	// A zombie of the missions at (x, z) under Enemies, with no path to walk.
	static EnemyHealth Enemy(float x, float z, float health)
	{
		// The enemy is taken from the first wave's first enemy prefab.
		Transform prefab = Get<GameFlow>("Game Flow").waves[0].enemyPrefab[0];
		EnemyHealth e = UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity).GetComponent<EnemyHealth>();
		e.SetParent(Object("Enemies").transform);
		e.disableRandom = true;
		e.maxHealth = health;
		return e;
	}

	[Fact]
	public void PlacedTowerBuildsThenKillsTheEnemyInRangeForXpAndLevelsUp()
	{
		Load();
		TurretAim gun = Place("Gun");
		Stats(gun, 10, 2);
		gun.minRotationSpeed = 180;
		gun.xp = 110;
		EnemyHealth near = Enemy(5, 10, 30), far = Enemy(40, 10, 30);
		// The tower is still building at 2.5 s and does no damage; its first 10-damage shot lands
		// by 3.1 s.
		Run("wait 2.5");
		Assert.Equal(30, near.currentHealth);
		Run("wait 0.6");
		Assert.Equal(20, near.currentHealth);
		Assert.Equal(9, gun.currentAmmo);
		Run("wait 1");
		Assert.True(near.dead);
		Assert.Equal(1, gun.kills);
		// After Place the bank held 0, so the kill paid 4 credits.
		Assert.Equal(4, Bank.credits);
		// 30 for the damage dealt, 15 as the only tower's share of the kill.
		Assert.Equal(155, gun.xp);
		Assert.True(gun.levelupWarning);
		Assert.Equal(30, far.currentHealth);
		Vector3 toEnemy = near.transform.position - gun.transform.position;
		toEnemy.y = 0;
		// The gun has turned to face its target on the ground plane, with height ignored.
		Assert.True(Vector3.Distance(toEnemy.normalized, gun.transform.forward) < 0.01f);
		Assert.Equal(7, gun.currentAmmo);
		// Seven of ten rounds left fills the 64-pixel bar to 0.7 of its height.
		Assert.Equal(64 * 0.7f, gun.GetComponentInChildren<AmmoBar>().guiTexture.pixelInset.height, 3);
	}

	[Fact]
	public void TargetingTypeChoosesAmongEnemiesInRangeAndCritsPayAndStun()
	{
		Load();
		// At 50 shots a second for 1 damage, only weak is hit at first; it sits 3 units from the
		// gun, while strong is 8 away.
		TurretAim gun = On("Gun", 0, 10, 1, 50);
		gun.currentAmmo = gun.maxAmmo = 1000;
		EnemyHealth weak = Enemy(3, 10, 100), strong = Enemy(-8, 10, 200);
		Run("wait 0.1");
		Assert.True(weak.currentHealth < 100);
		Assert.Equal(200, strong.currentHealth);
		gun.Target("Strongest");
		Run("wait 0.1");
		Assert.True(strong.currentHealth < 200);
		float left = weak.currentHealth;
		gun.Target("Weakest");
		Run("wait 0.1");
		Assert.True(weak.currentHealth < left);

		float credits = Bank.credits;
		// With crits certain, one 0.02 s shot adds 1 credit and sets weak's slow degrade to 1.
		gun.critChance = 1;
		Run("wait 0.02");
		Assert.Equal(credits + 1, Bank.credits);
		Assert.Equal(1, weak.currentSlowDegrade);
	}

	[Fact]
	public void AreaDamageSlowsTheEnemiesAroundTheTargetAndDamageOverTimeKillsForTheTower()
	{
		Load();
		// One shot per 10 seconds means only a single cannon shot lands; beside is 1 unit from the
		// target and away is 7, outside the splash.
		TurretAim cannon = On("Cannon", 0, 10, 20, 0.1f);
		EnemyHealth target = Enemy(5, 10, 100), beside = Enemy(6, 10, 100), away = Enemy(12, 10, 100);
		Run("wait 0.1");
		Assert.Equal(80, target.currentHealth);
		Assert.Equal(80, beside.currentHealth);
		Assert.Equal(100, away.currentHealth);
		Assert.True(beside.slowed);
		Assert.Equal(0.5f, beside.currentSlowDegrade);
		Assert.True(beside.effected[(int)EffectType.Slow]);
		Assert.False(away.slowed);

		// 5 damage now and 5 more over a second, a tick every 0.2 s; the ticks finish the enemy off.
		TurretAim laser = On("Laser", 100, 10, 5, 0.1f);
		EnemyHealth burning = Enemy(105, 10, 8);
		Run("wait 0.1");
		// The first hit takes 8 down to 3; the remaining damage comes from the ticks.
		Assert.Equal(3, burning.currentHealth);
		Assert.True(burning.hasDot);
		Assert.True(burning.effected[(int)EffectType.Dot]);
		Run("wait 0.7");
		Assert.True(burning.dead);
		Assert.Equal(1, laser.kills);
		// The slow's effect lasts its two seconds.
		Run("wait 1.2");
		Assert.False(beside.effected[(int)EffectType.Slow]);
	}

	[Fact]
	public void AmmoRunsOutReloadsAndTheBarShowsIt()
	{
		Load();
		TurretAim gun = On("Gun", 0, 10, 1, 10);
		gun.currentAmmo = gun.maxAmmo = 2;
		gun.minReloadTime = gun.maxReloadTime = 1;
		Enemy(5, 10, 1000);
		// Two rounds at 10 shots a second are gone within 0.15 s, emptying the ammo bar and
		// filling the 64-pixel used bar.
		Run("wait 0.15");
		Assert.True(gun.reload);
		Assert.Equal(0, gun.currentAmmo);
		AmmoBar bar = gun.GetComponentInChildren<AmmoBar>();
		Assert.Equal(0, bar.guiTexture.pixelInset.height);
		Assert.Equal(64, bar.transform.Find("UsedAmmoBar").guiTexture.pixelInset.height);
		Run("wait 0.9");
		Assert.True(gun.reload);
		// Refilled, and firing again at once.
		Run("wait 0.1");
		Assert.False(gun.reload);
		// The refill of 2 is followed at once by one shot, so 1 round remains and the bar shows
		// half of 64, which is 32.
		Assert.Equal(1, gun.currentAmmo);
		Assert.Equal(32, bar.guiTexture.pixelInset.height);
	}

	[Fact]
	public void ProjectileTowerHitsThroughFindEnemyAndGainsXp()
	{
		Load();
		TurretAim rocket = On("Rocket", 0, 10, 30, 0.1f);
		EnemyHealth enemy = Enemy(10, 10, 100);
		Run("wait 0.1");
		Transform missile = Engine.Objects.First(o => o.name == "Rocket Missile(Clone)").transform;
		// The rocket deals its damage on impact, not when fired, so health and xp are unchanged
		// while the missile is in flight.
		Assert.Equal(100, enemy.currentHealth);
		Assert.Equal(0, rocket.xp);
		Run("wait 1.5");
		Assert.False(missile);
		Assert.Equal(70, enemy.currentHealth);
		// On impact the missile is destroyed, 30 damage is dealt, and the same 30 is added as xp.
		Assert.Equal(30, rocket.xp);
		Assert.Contains(Engine.Objects, o => o.name == "Explosion(Clone)");
	}

	[Fact]
	public void SelectedTowerShowsItsMenuInfoAndMarkerAndSellsForEightyPercent()
	{
		Load();
		TurretAim gun = Place("Gun");
		Assert.Equal(0, Bank.credits);
		string screen = Run("key Tab", "show");
		Assert.True(gun.selected);
		Assert.Equal("TowerSelected", gun.tag);
		Assert.True(gun.transform.Find("Range").gameObject.activeSelf);
		Assert.Equal(gun.transform.position, Object("Target Tower").transform.position);
		// The Menu object sits at the viewport point one unit above the tower.
		Assert.Equal(Camera.main.WorldToViewportPoint(gun.transform.position + Vector3.up), Object("Menu").transform.position);
		Assert.Contains("[Tower Info] Level: 1\nDamage: 5.0/10.0", screen);
		Assert.Contains("Buy price: 100.0\nDamage per sec: 12.4\nModules: ", screen);

		// Eighty percent of the 100 buy price is 80.
		Assert.Contains("Sell Gun lvl.1 for 80 ?", Run("button Sell", "wait 0.1", "show"));
		Run("gui [Y]es", "wait 0.2");
		Assert.Equal(80, Bank.credits);
		Assert.Equal(0, Towers.childCount);
		Assert.True(Object("Build Zone 0").transform.GetChild(1).GetComponent<BuildArea>().available);
		// After the sale the menu is parked at y = 2000, the marker at y = -100, and the spot is
		// free again.
		Assert.Equal(2000, Object("Menu").transform.position.y);
		Assert.Equal(new Vector3(0, -100, 0), Object("Target Tower").transform.position);
	}

	[Fact]
	public void AHeldTowerSellsForNothing()
	{
		Load();
		Bank.credits = 100;
		// The held Gun was never paid for, so it sells for 0 and the bank keeps its 100.
		Assert.Contains("Sell Gun lvl.1 for 0 ?", Run("gui Gun", "key Tab", "button Sell", "wait 0.1", "show"));
		Run("gui [Y]es", "wait 0.2");
		Assert.Equal(100, Bank.credits);
	}

	[Fact]
	public void RepairPaysAFifthOfTheDamageAndClickSelectsTheTower()
	{
		Load();
		// Ten extra credits remain after placing.
		TurretAim gun = Place("Gun", Spot, 10);
		gun.damageTaken = 50;
		Run("click " + Spot, "button Repair");
		Assert.True(Playing("Select Tower"));
		Assert.Equal(50, gun.damageTaken);
		Assert.True(gun.selected);

		Bank.credits = 11;
		// Repair costs a fifth of 50, which is 10, so 11 credits leave 1; the repair also
		// deselects the tower.
		Run("wait 1", "button Repair");
		Assert.Equal(1, Bank.credits);
		Assert.Equal(0, gun.damageTaken);
		Assert.False(gun.selected);

		// With no damage left to repair, the repair is refused and the bank keeps 1.
		Run("click " + Spot, "wait 1", "button Repair");
		Assert.True(Playing("Select Tower"));
		Assert.Equal(1, Bank.credits);
	}

	[Fact]
	public void LevelledTowerUpgradesThroughItsButtonsAndRetargets()
	{
		Load();
		TurretAim gun = Place("Gun", Spot, 75);
		// Without a level-up, Upgrade is refused and its buttons stay parked above 1000.
		Run("key Tab", "button Upgrade");
		Assert.True(Playing("Select Tower"));
		Assert.True(MenuButton("Upgrade", "Damage").transform.position.y > 1000);

		gun.AddXp(150);
		Assert.True(gun.levelupWarning);
		Run("wait 1", "button Upgrade");
		// The Damage button sits left of the tower's menu, above it.
		Assert.Equal(588, MenuButton("Upgrade", "Damage").transform.position.x * 1400, 0);
		Assert.Equal(606, MenuButton("Upgrade", "Damage").transform.position.y * 790, 0);
		Run("click 588 606");
		Assert.Equal(2, gun.level);
		Assert.Equal(12.5f, gun.minDamage);
		// The upgrade used up the 75 extra credits.
		Assert.Equal(0, Bank.credits);
		Assert.False(gun.levelupWarning);
		Assert.False(gun.selected);
		Renderer globe = gun.transform.Find("Promotion Globe(Clone)").GetComponent<Renderer>();
		// The promotion globe turns red, is hidden by 0.1 s and is shown again by 1.1 s.
		Assert.Equal(Color.red, globe.material.color);
		Run("wait 0.1");
		Assert.False(globe.enabled);
		Run("wait 1");
		Assert.True(globe.enabled);

		Run("key Tab", "button Target");
		Assert.True(MenuButton("Target", "Strongest").transform.position.y < 1);
		Run("button Strongest");
		Assert.Equal(TargetingType.Strongest, gun.targetingType);
		Assert.True(MenuButton("Target", "Strongest").transform.position.y > 1000);
		Run("key Tab", "button Exit");
		Assert.False(gun.selected);
		Assert.Equal(2000, Object("Menu").transform.position.y);
	}

	[Fact]
	public void PointerOverGravesCollectsMetalAndBioWithCoins()
	{
		Load();
		// What a dead zombie and a dead boss leave.
		SpawnEnemies waves = Get<GameFlow>("Game Flow").waves[0];
		Transform grave = UnityEngine.Object.Instantiate(waves.enemyPrefab[0].GetComponent<EnemyHealth>().lootPrefab, new Vector3(-20, 0, 30), Quaternion.identity);
		Transform gold = UnityEngine.Object.Instantiate(waves.bossPrefab.GetComponent<EnemyHealth>().lootPrefab, new Vector3(-10, 0, 30), Quaternion.identity);
		// Pointer (500, 695) is world (-20, 30), over the grave, which adds 1 credit and 1 bio to
		// the starting 200 and 100.
		Run("click 10 10", "move 500 695");
		Assert.Equal(201, Bank.credits);
		Assert.Equal(101, Bank.bio);
		Assert.False(grave);
		// Pointer (600, 695) is world (-10, 30), over the boss loot, which adds 10 of each.
		Run("move 600 695");
		Assert.Equal(211, Bank.credits);
		Assert.Equal(111, Bank.bio);
		Assert.False(gold);
		Transform[] coins = Object("Particles").transform.Cast<Transform>().Where(c => c.name.Contains("Coin")).ToArray();
		Assert.Equal(new[] { "Coin(Clone)", "Big Coin(Clone)", "Big Coin(Clone)", "Big Coin(Clone)" }, coins.Select(c => c.name));
		// All the coins spawned by the pickups are inactive within 2.1 seconds.
		Run("wait 2.1");
		Assert.All(coins, c => Assert.False(c.gameObject.activeSelf));
	}

	[Fact]
	public void StoredLootInstallsOnTheSelectedTowerOrGoesBackToTheBank()
	{
		Load();
		TurretAim gun = Place("Gun");
		string screen = Run("key Tab", "button Module", "wait 0.1", "gui Burn", "wait 0.1", "show");
		Assert.Contains("Loot Menu", screen);
		Assert.Contains("1st Effect: Dot\n2nd Effect: Damage\n3th Effect: None", screen);
		Assert.Contains("Strength: 30% / 30% / 0%\nChance: 10% / 20% / 0%", screen);
		Assert.Contains("Trigger 1st: Always.\nTrigger 2nd: Critical hit.", screen);
		Assert.Contains("Install Burn on Gun lvl.1 ?", Run("gui Install on Gun lvl.1", "wait 0.1", "show"));
		Assert.DoesNotContain("Loot Menu", Run("show"));
		Run("gui [Y]es", "wait 0.2");
		Assert.Equal(new[] { LootType.Burn }, gun.lootType);
		// Installing takes Burn out of the bank and leaves Chill and Poison.
		Assert.Equal(new[] { LootType.Chill, LootType.Poison }, Bank.loot);

		// A tower that fills up while the question is open refuses the module: it leaves the bank and comes back last.
		Run("key Tab", "button Module", "wait 0.1", "gui Chill", "wait 0.1", "gui Install on Gun lvl.1", "wait 0.1");
		gun.maxLoot = 1;
		Run("gui [Y]es", "wait 0.2");
		Assert.Equal(new[] { LootType.Burn }, gun.lootType);
		Assert.Equal(new[] { LootType.Poison, LootType.Chill }, Bank.loot);
		// With its only loot slot taken, the tower refuses Module.
		Run("key Tab", "button Module");
		Assert.True(Playing("Select Tower"));
	}
}
