// Level1's tower side: buying and placing towers, the tower prefabs, selecting and managing a
// tower (menu, info, upgrades, loot modules), the build spots and vehicles.
using UnityEngine;

public static partial class Scenes
{
	// A placeholder sound: a blank clip that plays when told to.
	static AudioSource Sound(string name, Transform parent)
	{
		AudioSource a = Make<AudioSource>(name, parent);
		a.clip = new AudioClip();
		a.playOnAwake = false;
		return a;
	}

	static GameObject EffectPrefab(string name)
	{
		GameObject go = Prefab(name);
		go.AddComponent<ParticleSystem>();
		return go;
	}

	// A tower prefab: a "Range" marker, an ammo bar with its used part.
	static TurretAim Tower(TowerType type, int price)
	{
		GameObject go = Prefab(type.ToString(), "Tower");
		go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		go.AddComponent<Renderer>();
		TurretAim t = go.AddComponent<TurretAim>();
		t.towerType = type;
		t.price = price;
		Make<Renderer>("Range", go.transform).gameObject.SetActive(false);
		AmmoBar bar = Make<AmmoBar>("Ammo Bar", go.transform);
		bar.guiTexture.pixelInset = new Rect(-2, 0, 4, 64);
		Make<GUITexture>("UsedAmmoBar", bar.transform).pixelInset = new Rect(-2, 0, 4, 0);
		return t;
	}

	// A row of on-screen buttons named as CrossPlatformInput reads them, 0.04 viewport units apart at height y.
	static Transform Buttons(string name, Transform parent, float y, params string[] names)
	{
		Transform row = Make(name, parent).transform;
		row.position = new Vector3(0, 2000, 0);
		for (int i = 0; i < names.Length; i++)
		{
			GameObject b = Make(names[i], row);
			b.transform.localPosition = new Vector3((i - (names.Length - 1) / 2f) * 0.04f, y, 0);
			b.AddComponent<GUITexture>().pixelInset = new Rect(-20, -20, 40, 40);
			b.AddComponent<Button>();
		}
		return row;
	}

	static void BuildTowers(GameFlow gameFlow)
	{
		Make("Towers");
		Make("Destroyed Towers");
		Make("Out Of Sight").transform.position = new Vector3(0, -100, 0);
		Make<Renderer>("Cant Place").transform.position = new Vector3(0, -100, 0);
		Make<Renderer>("Target Tower").gameObject.AddComponent<TargetTower>();

		// Tower types: a hitscan gun, an area cannon that slows, a laser that burns over time, a rocket launcher.
		GameObject rocketMissile = Prefab("Rocket Missile");
		rocketMissile.AddComponent<Renderer>();
		rocketMissile.AddComponent<SeekerMissile>();
		FindEnemy findEnemy = rocketMissile.AddComponent<FindEnemy>();
		findEnemy.destroyedPrefab = EffectPrefab("Explosion").transform;
		findEnemy.destroyParent = false;
		TurretAim gun = Tower(TowerType.Gun, 100);
		TurretAim cannon = Tower(TowerType.Cannon, 150);
		cannon.aoe = true;
		cannon.hasSlow = true;
		cannon.minFireSpeed = cannon.maxFireSpeed = 0.5f;
		cannon.minDamage = cannon.maxDamage = 20;
		TurretAim laser = Tower(TowerType.Laser, 200);
		laser.hasDot = true;
		laser.dotPrefab = EffectPrefab("Burning").transform;
		TurretAim rocket = Tower(TowerType.Rocket, 120);
		rocket.projectilePrefab = rocketMissile.transform;
		rocket.minDamage = rocket.maxDamage = 30;
		rocket.maxAmmo = 4;
		Transform[] towerPrefabs = { gun.transform, cannon.transform, laser.transform, rocket.transform };

		BuyTower buyTower = Make<BuyTower>("Buy Tower");
		buyTower.towerPrefab = towerPrefabs;
		buyTower.spawnPoint = Make("Spawn Point", buyTower.transform).transform;
		buyTower.spawnPoint.position = new Vector3(-50, 0, -30);
		Sound("Construct Sound", buyTower.transform);

		// Built before the info windows, so a typed "gui Gun" or "gui Burn" clicks the menu's button, not the window's icon.
		BuyTowerMenu buyTowerMenu = Make<BuyTowerMenu>("Buy Tower Menu");
		buyTowerMenu.gameObject.AddComponent<AudioSource>();
		buyTowerMenu.towerPrefabs = towerPrefabs;
		buyTowerMenu.unlocked = new bool[] { true, false, false, true };
		buyTowerMenu.unlockable = new bool[] { false, true, false, false };
		buyTowerMenu.selectable = new bool[] { true, true, true, true };
		buyTowerMenu.errorSound = Sound("Error Sound", buyTowerMenu.transform);
		Make("Receiver Ready", buyTowerMenu.transform);
		Make("Receiver Answer", buyTowerMenu.transform);
		buyTower.buyTowerMenu = buyTowerMenu;

		Make<InfoTowerMenu>("Info Tower Menu").currentTower = gun.transform;
		Make<TowerInfo>("Tower Info").transform.position = new Vector3(0.01f, 0.7f, 0);
		Make<StoredLootMenu>("Stored Loot Menu").gameObject.AddComponent<AudioSource>();
		Make<InfoLootMenu>("Info Loot Menu");

		SelectTower selectTower = Make<SelectTower>("Select Tower");
		selectTower.gameObject.AddComponent<AudioSource>();
		selectTower.errorSound = Sound("Error Sound", selectTower.transform);
		selectTower.coinPrefab = EffectPrefab("Coin").transform;
		selectTower.coinBigPrefab = EffectPrefab("Big Coin").transform;
		Make("Receiver Ready", selectTower.transform);
		Make("Receiver Answer", selectTower.transform);

		// The tower's menu: rows of on-screen buttons around the selected tower, parked far away while hidden.
		GameObject menuTower = Make("Menu Tower");
		menuTower.transform.position = new Vector3(0.5f, 0.5f, 0);
		Buttons("Menu", menuTower.transform, 0.08f, "Sell", "Repair", "Upgrade", "Target", "Module", "Zoom", "Exit");
		Buttons("Upgrade", menuTower.transform, 0.14f, "Damage", "Speed", "Range", "Critical", "Random");
		Buttons("Target", menuTower.transform, -0.08f, "Closest", "Fastest", "Slowest", "Strongest", "Weakest", "Longest", "Shortest");
		menuTower.AddComponent<MenuTower>();

		Promotion promotion = Make<Promotion>("Promotion");
		promotion.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		promotion.promotionPrefab = EffectPrefab("Promotion Globe").transform;
		promotion.promotionPrefab.gameObject.AddComponent<Renderer>();
		promotion.promotionPrefab.gameObject.AddComponent<LevelUp>();

		// A zone per MapControl zone (under its camera reset place); its spots show one by one once chosen.
		Transform buildZones = Make("Build Zones").transform;
		gameFlow.buildZones = new Transform[3];
		for (int z = 0; z < 3; z++)
		{
			gameFlow.buildZones[z] = Make("Build Zone " + z, buildZones).transform;
			for (int i = 0; i < 3; i++)
			{
				GameObject spot = Make("Build Spot", gameFlow.buildZones[z]);
				spot.transform.position = new Vector3(100 * z - 15 + 15 * i, 0, 10);
				spot.AddComponent<BoxCollider>().size = new Vector3(4, 0.2f, 4);
				spot.AddComponent<BuildArea>();
				spot.SetActive(false);
			}
		}
		GameObject vehicle = Make("Vehicle", Make("Vehicles").transform, "Vehicle");
		vehicle.transform.position = new Vector3(50, 0, -35);
		vehicle.AddComponent<BoxCollider>().size = new Vector3(4, 1, 6);
		vehicle.AddComponent<BuildArea>().mobile = true;
		Make<Renderer>("body", vehicle.transform);
	}
}
