// The scenes, built in code the way the engine would load them, with blank placeholders for
// art and sound: "Start" (the menu), "Level1" (the map and the missions) and "Samples" (the sample scripts).
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Start", BuildStart);
		Engine.RegisterScene("Level1", BuildLevel1);
		Engine.RegisterScene("Samples", BuildSamples);
	}

	// A new object in the scene being built, under parent when one is given.
	public static GameObject Make(string name, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Make<T>(string name, Transform parent = null, string tag = null) where T : Component
	{
		return Make(name, parent, tag).AddComponent<T>();
	}

	// The cameras look straight down from this height, clear of the map's tumble and within the scripts' 100-unit rays.
	const float CameraHeight = 80;

	static GameObject MainCamera(string name = "Main Camera", Transform parent = null)
	{
		GameObject cam = Make(name, parent, "MainCamera");
		cam.AddComponent<Camera>();
		cam.transform.localPosition = new Vector3(0, CameraHeight, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		return cam;
	}

	public static void BuildStart()
	{
		MainCamera();
		ExportDataMaker();
		StarterMenu starterMenu = Make<StarterMenu>("Starter Menu");
		LoadLevel loadLevel = Make<LoadLevel>("Load Level");
		loadLevel.loadlevelEffect = Make("Load Level Effect", loadLevel.transform).transform;
		loadLevel.music = Make("Music", loadLevel.transform).transform;
		loadLevel.music.gameObject.AddComponent<AudioSource>();
		Make<ConfirmBox>("Confirm Box");
		GameObject quit = Make("Quit To Menu");
		Make("Receiver Ready", quit.transform);
		Make("Receiver Answer", quit.transform);
		quit.AddComponent<QuitToMenu>();
		Make<GUIText>("Menu Header").gameObject.AddComponent<MenuHeader>();
		Make<GUIText>("Scripted Text").gameObject.AddComponent<ScriptedText>();
		Make<GUIText>("Progress Info").gameObject.AddComponent<ProgressInfoGui>();
		DateChecker dateChecker = Make<DateChecker>("Date Checker");
		dateChecker.theseWillExpire = new Transform[] { starterMenu.transform };
		dateChecker.setActive = false;
	}

	// Makes the one "Export Data" that DontDestroyOnLoad keeps, when none exists yet.
	static void ExportDataMaker()
	{
		MakeExportData makeExportData = Make<MakeExportData>("Make Export Data");
		makeExportData.exportDataPrefab = Prefab("Export Data", "ExportData").transform;
		makeExportData.exportDataPrefab.gameObject.AddComponent<ExportData>();
	}

	// A prefab: kept out of the scene until the scripts clone it.
	public static GameObject Prefab(string name, string tag = null)
	{
		return Engine.Prefab(Make(name, null, tag));
	}

	public static void BuildLevel1()
	{
		MainCamera();
		ExportDataMaker();
		Bank bank = Make<Bank>("Bank");
		bank.loot = new LootType[] { LootType.Burn, LootType.Chill, LootType.Poison };
		AudioSource bankSound = bank.gameObject.AddComponent<AudioSource>();
		bankSound.clip = new AudioClip();
		bankSound.playOnAwake = false;
		Make<GUIText>("Log").gameObject.AddComponent<Log>();
		Make<ConfirmBox>("Confirm Box");
		GameObject quit = Make("Quit To Menu");
		Make("Receiver Ready", quit.transform);
		Make("Receiver Answer", quit.transform);
		quit.AddComponent<QuitToMenu>();
		LoadLevel loadLevel = Make<LoadLevel>("Load Level");
		loadLevel.loadlevelEffect = Make("Load Level Effect", loadLevel.transform).transform;
		loadLevel.music = Make("Music", loadLevel.transform).transform;
		Make<GUIText>("Animated Gui Text").gameObject.AddComponent<AnimatedGuiText>();
		GameFlow gameFlow = Make<GameFlow>("Game Flow");
		BuildMap(gameFlow);
		BuildMissions(gameFlow);
		BuildTowers(gameFlow);
		BuildScreen(gameFlow);
	}

	// The sample and test scripts: three GUI windows, a ping-pong clip, a turret played from the keys, a punch.
	public static void BuildSamples()
	{
		Make<RadioactiveGUITest2>("GUI Sample");
		TestAnimation sample = Make<TestAnimation>("Sample");
		sample.gameObject.AddComponent<Animation>();
		sample.animationName = "Idle";
		Animation turret = Make<Animation>("SciencePoliceTurret");
		foreach (string clip in new[] { "TurretActivate", "TurretDeactivate", "SlowFire", "FastFire" })
			turret[clip].clip.length = 1;
		Make<TestAnimationScript>("Turret Keys");
		Make<Animator>("Puncher").gameObject.AddComponent<Punch>();
	}

	// Level1's map side: mission markers, locations to win and build on, the buildings, the unlocking
	// windows, the stories of each mission, and a trigger that shows a message to the player.
	// Map places, (x, z) in units from the view's centre once the map has settled in front of the camera:
	// screen pixel = (700 + 10x, 395 + 10z), in any zone.
	static readonly Vector2[] mapLocations = {
		new Vector2(-40, -14), new Vector2(-32, -4), new Vector2(-38, 8), new Vector2(-28, 17), new Vector2(-18, 4),
		new Vector2(-8, -10), new Vector2(0, 0), new Vector2(-6, 14), new Vector2(10, 10), new Vector2(14, -8),
		new Vector2(30, 4) };
	static readonly string[] buildingNames = { "Construction", "Engineer", "Soldier", "Research" };

	// A part of the map at map place (x, z), y above the map. SlideInOut settles the map turned half round
	// (endingAngleUp 180), so its own x and z run against the screen's.
	static GameObject MapPart(string name, Transform parent, string tag, float x, float y, float z, float size)
	{
		GameObject go = Make(name, parent, tag);
		go.transform.localPosition = new Vector3(-x, y, -z);
		go.AddComponent<Renderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(size, 2, size);
		return go;
	}

	static void BuildMap(GameFlow gameFlow)
	{
		// The map rests out of view at its origin. GameFlow toggles it in front of the main camera (its
		// destination) when the level starts and after a mission; choosing a mission sends it back.
		Transform origin = Make("Map Origin").transform;
		origin.position = new Vector3(0, CameraHeight - 8, 1000);   // at its height in view, SlideInOut.distance below the camera
		Make("Map Starting Point");
		Make("Map Stoping Point");

		GameObject map = Make("Map");
		MapControl mapControl = map.AddComponent<MapControl>();
		mapControl.repeatableMission = new Material { name = "Repeatable Mission" };
		SlideInOut slide = map.AddComponent<SlideInOut>();
		slide.origin = origin;
		slide.destination = GameObject.Find("Main Camera").transform;
		Make("Show Map Sound", map.transform).AddComponent<AudioSource>();
		Sound("Construct Sound Hammer", map.transform);
		Sound("Construct Sound Saw", map.transform);
		Make("Receiver Ready", map.transform);
		Make("Receiver Answer", map.transform);

		Transform locations = Make("Locations", map.transform).transform;
		Transform missions = Make("Missions", map.transform).transform;
		for (int i = 0; i < mapLocations.Length; i++)
		{
			Vector2 p = mapLocations[i];
			GameObject location = MapPart((i + 1).ToString(), locations, "Location", p.x, 0, p.y, 2);
			Make("Blank", location.transform).AddComponent<Renderer>().transform.localPosition = Vector3.zero;
			MapPart((i + 1).ToString(), missions, "Mission", p.x, 1, p.y + 3, 2);
		}
		Transform buildings = Make("Buildings", map.transform).transform;
		for (int i = 0; i < buildingNames.Length; i++)
			MapPart(buildingNames[i], buildings, "Building", -20 + 10 * i, 0, -26, 3);
		MapPart("Mission Unlocking", map.transform, "Unlocking", 36, 0, 22, 4);
		MapPart("Event", map.transform, "Event", 38, 0, -24, 3);
		map.transform.position = origin.position;   // built at the world's origin, so its children keep their places on it

		GameObject infoMap = Make("Info Map");
		infoMap.transform.position = new Vector3(0.02f, 0.98f, 0);
		infoMap.AddComponent<InfoMap>();

		// A start and an end story per mission; the end of mission 3 offers a side mission.
		int count = mapLocations.Length;
		gameFlow.startStories = new StoryDialog[count];
		gameFlow.endStories = new StoryDialog[count];
		gameFlow.sideMissions = new string[count];
		Transform stories = Make("Stories").transform;
		for (int m = 0; m < count; m++)
		{
			bool boss = m == 4 || m == 9;
			gameFlow.startStories[m] = Story("Story " + (m + 1) + " Start", stories, 100 + m, true,
				boss ? "A warlord holds location " + (m + 1) + "." : "Raiders are moving on location " + (m + 1) + ".",
				boss ? "Break his army and the way beyond is open." : "Build towers along their path and hold it.");
			gameFlow.endStories[m] = Story("Story " + (m + 1) + " End", stories, 200 + m, false,
				"Location " + (m + 1) + " is ours.", boss ? "Our engineers can open a new tower type." : "The ground is free to build on.");
		}
		StoryDialog side = gameFlow.endStories[2];
		side.hasSideMission = true;
		side.questionToPlayer = "Survivors were seen beyond the ridge.\nGo after them?";
		Make("Receiver Ready", side.transform);
		Make("Receiver Answer", side.transform);
		gameFlow.sideMissions[2] = "Level1";   // the only mission scene in this build

		// One window per tower type that a feat can make unlockable.
		Transform unlockings = Make("Unlockings").transform;
		string[] pitch = { "Fast and cheap.", "Slow, heavy shells.", "Burns through armour.", "Hits hard from afar." };
		gameFlow.unlockings = new StoryUnlocking[pitch.Length];
		for (int t = 0; t < pitch.Length; t++)
		{
			StoryUnlocking u = Make<StoryUnlocking>("Unlock " + (TowerType)t, unlockings);
			u.towerType = (TowerType)t;
			u.textLine = pitch[t];
			u.actorIcon = "Engineer";
			u.actorName = "Chief Engineer";
			gameFlow.unlockings[t] = u;
		}

		// The camera carries the player's collider; panning over the supply drop shows its message.
		GameObject player = Make("Player", GameObject.Find("Main Camera").transform, "Player");
		player.transform.localPosition = Vector3.zero;
		player.AddComponent<BoxCollider>();
		DisplayMessage drop = Make<DisplayMessage>("Supply Drop");
		drop.transform.position = new Vector3(30, CameraHeight, 0);
		BoxCollider trigger = drop.gameObject.AddComponent<BoxCollider>();
		trigger.isTrigger = true;
		trigger.size = new Vector3(4, 4, 4);
		drop.message = "Supply drop found!\n+500 metal, +50 bio";
		drop.giveCredits = 500;
		drop.giveBio = 50;
	}

	static StoryDialog Story(string name, Transform parent, int id, bool start, params string[] lines)
	{
		StoryDialog s = Make<StoryDialog>(name, parent);
		s.id = id;
		s.start = start;
		s.textLines = lines;
		s.actorIcon = new string[] { "Commander", "Commander" };
		s.actorName = new string[] { "Commander", "Commander" };
		s.gameObject.SetActive(false);
		return s;
	}

	// Path layouts as (x, z) pairs: the spawn point, then the waypoints; the last one is the escape.
	// Missions share them (mission m uses layout m % 3), each zone 100 units further east.
	static readonly float[][] pathLayouts = {
		new float[] { -60, 25, -35, 25, -35, -15, 5, -15, 5, 15, 35, 15, 35, -25, 60, -25 },
		new float[] { -60, -30, -20, -30, -20, 25, 20, 25, 20, -25, 45, -25, 45, 0, 65, 0 },
		new float[] { 0, 35, 0, 10, -30, 10, -30, -20, 30, -20, 30, 5, 60, 5 },
	};

	// Shared placeholder prefabs of the enemies.
	static Transform enemyCoin, enemyBlood, enemyDeathSound, enemyLoseArmour, enemyBoost, enemyDamageNumbers;

	// Level1's mission side: enemies and their waves per mission, allies, magic, loot and effect types.
	static void BuildMissions(GameFlow gameFlow)
	{
		foreach (string parent in new[] { "Enemies", "Allies", "Destroyed Enemies", "Destroyed Allies", "Loot", "Projectiles", "UI-Mission" })
			Make(parent);
		Make<WaveLogMenu>("Wave Log Menu");
		Make<HideLog>("Hide Log");
		GameObject gameOver = Make<GUIText>("Game Over").gameObject;
		gameOver.guiText.text = "GAME OVER";
		gameOver.transform.position = new Vector3(0.45f, 0.55f, 0);
		gameOver.SetActive(false);

		enemyCoin = EffectPrefab("Coin").transform;
		enemyBlood = EffectPrefab("Blood").transform;
		enemyLoseArmour = EffectPrefab("Armour Pieces").transform;
		enemyBoost = EffectPrefab("Boost").transform;
		enemyDeathSound = Prefab("Death Sound").transform;
		enemyDeathSound.gameObject.AddComponent<AudioSource>();
		enemyDamageNumbers = Prefab("Damage Numbers").transform;
		enemyDamageNumbers.gameObject.AddComponent<TextMesh>().fontSize = 20;
		enemyDamageNumbers.gameObject.AddComponent<Sliding>();
		Transform grave = LootPrefab("Grave");
		Transform gold = LootPrefab("Gold Grave");

		EnemyHealth spawn = EnemyPrefab("Zombie Spawn", 30, 0, 6, grave);
		EnemyHealth zombie = EnemyPrefab("Zombie", 100, 0, 5, grave);
		EnemyHealth orc = EnemyPrefab("Orc", 150, 100, 4, gold);
		EnemyHealth boss = EnemyPrefab("Boss", 2000, 1000, 3, gold);
		// The other kinds, named apart from SpawnEnemies.SoundControl's cases: an eater of corpses, a screamer, a
		// resurrecter and one that lets minions out as it walks.
		EnemyHealth feeder = EnemyPrefab("Carrion Feeder", 120, 0, 5, grave);
		feeder.eater = feeder.regenWhileEat = feeder.spawnAfterEat = feeder.enrageAfterEat = true;
		EnemyHealth howler = EnemyPrefab("Howler", 80, 0, 5, grave);
		howler.screamer = howler.screamEarly = true;
		EnemyHealth revenant = EnemyPrefab("Revenant", 100, 0, 4, grave);
		revenant.resurrecter = true;
		EnemyHealth brood = EnemyPrefab("Brood Mother", 200, 50, 3, gold);
		brood.liveMinions = true;
		brood.liveMinionsTimer = 3;
		brood.minionsCount = 2;
		brood.minionsEnrage = false;
		zombie.minionsPrefab = orc.minionsPrefab = feeder.minionsPrefab = brood.minionsPrefab = spawn.transform;
		boss.spawnsMinions = true;
		boss.minionsPrefab = zombie.transform;
		Transform[] kinds = { zombie.transform, orc.transform, feeder.transform, howler.transform, revenant.transform, brood.transform };

		Transform sounds = Make("Wave Sounds").transform;
		GameObject[] sound = new GameObject[4];
		string[] soundNames = { "Default", "Zombie", "Orc", "Boss" };
		for (int i = 0; i < 4; i++)
		{
			sound[i] = Make<AudioSource>(soundNames[i], sounds).gameObject;
			sound[i].SetActive(false);
		}

		MissileAim missile = Prefab("Missile").AddComponent<MissileAim>();
		missile.explotionPrefab = EffectPrefab("Explosion").transform;
		gameFlow.waves = new SpawnEnemies[11];
		for (int m = 0; m < 11; m++)
		{
			SpawnEnemies w = Make<SpawnEnemies>("Waves " + (m + 1));
			int zone = m < 5 ? 0 : m < 10 ? 1 : 2;  // as MapControl.zoneLocations
			float[] p = pathLayouts[m % 3];
			w.spawnPoint = new Transform[] { Make("Spawn Point", w.transform).transform };
			w.spawnPoint[0].position = new Vector3(zone * 100 + p[0], 0, p[1]);
			Transform circuit = Make<WaypointCircuit>("Waypoints", w.transform).transform;
			for (int i = 2; i < p.Length; i += 2)
				Make("Waypoint " + (i / 2), circuit).transform.position = new Vector3(zone * 100 + p[i], 0, p[i + 1]);
			EnemyEscape escape = Make<EnemyEscape>("Enemy Escape", w.transform);
			escape.transform.position = new Vector3(zone * 100 + p[p.Length - 2], 0, p[p.Length - 1]);
			BoxCollider trigger = escape.gameObject.AddComponent<BoxCollider>();  // flat: clear of the ground
			trigger.isTrigger = true;
			trigger.size = new Vector3(4, 1, 4);
			escape.missilePrefab = missile.transform;
			escape.gameOver = gameOver.transform;

			w.soundDefault = sound[0];
			w.soundZombie = sound[1];
			w.soundOrc = sound[2];
			w.soundBoss = sound[3];
			w.bossPrefab = boss.transform;
			if (m == 4 || m > 8)
			{
				// Boss missions pick their waves at random; the last one never ends.
				w.randomMode = true;
				w.infiniteMode = m == 10;
				w.enemyPrefab = kinds;
				w.waves = m == 4 ? 3 : 5;
				w.startingDifficulty = m == 4 ? 160 : 300;
				w.endingDifficulty = m == 4 ? 1240 : 3000;
				w.maxSpawn = m == 4 ? 2 : m - 5;
			}
			else
			{
				int n = 3 + m / 3;
				w.enemyPrefab = new Transform[n];
				w.amount = new int[n];
				w.cooldownEnemies = new float[n];
				w.cooldownWave = new float[n];
				for (int k = 0; k < n; k++)
				{
					w.enemyPrefab[k] = k % 3 == 2 ? orc.transform : zombie.transform;
					w.amount[k] = 3 + k + m;
					w.cooldownEnemies[k] = 2;
					w.cooldownWave[k] = k == 0 ? 10 : 20;
				}
				// Missions 2 to 4 send one of the other kinds second; mission 4 ends with brood mothers.
				if (m >= 1 && m <= 3) w.enemyPrefab[1] = kinds[m + 1];
				if (m == 3) w.enemyPrefab[3] = brood.transform;
				w.waveDuration = 5;
			}
			w.gameObject.SetActive(false);
			gameFlow.waves[m] = w;
		}

		// Enemies walking into it on mission 3's path turn on the nearest tower or ally.
		ObjectiveTriggered objective = Make<ObjectiveTriggered>("Objective");
		objective.enrage = true;
		objective.gameOver = gameOver;
		objective.transform.position = new Vector3(-30, 0, -5);
		BoxCollider area = objective.gameObject.AddComponent<BoxCollider>();
		area.isTrigger = true;
		area.size = new Vector3(6, 1, 6);

		SpawnAllies spawnAllies = Make<SpawnAllies>("Spawn Allies");
		spawnAllies.transform.position = new Vector3(-30, 0, 5);
		spawnAllies.allyPrefab = AllyPrefab();

		MagicSpawner magic = Make<MagicSpawner>("Magic Spawner");
		magic.transform.position = new Vector3(0, 20, 0);
		magic.magicMissilePrefab = Prefab("Magic Missile").transform;
		magic.magicMissilePrefab.gameObject.AddComponent<Renderer>();
		magic.magicMissilePrefab.gameObject.AddComponent<SeekerMissile>().speed = 40;
		FindEnemy magicHit = magic.magicMissilePrefab.gameObject.AddComponent<FindEnemy>();
		magicHit.destroyParent = false;
		magicHit.destroyedPrefab = EffectPrefab("Magic Hit").transform;

		Transform effectTypes = Make("Effect Types").transform;
		foreach (EffectType t in Enum.GetValues(typeof(EffectType)))
		{
			EffectDictionary d = Make<EffectDictionary>(t.ToString(), effectTypes);
			d.effectType = t;
			d.damage = t == EffectType.Damage;
			d.affectsStrength = d.damage;
			d.slow = t == EffectType.Slow || t == EffectType.Stun;
			d.dot = t == EffectType.Dot;
			d.aoe = t == EffectType.Aoe;
		}
		Transform lootTypes = Make("Loot Types").transform;
		EffectType[][] effects = {
			new[] { EffectType.Slow },
			new[] { EffectType.Dot, EffectType.Damage },
			new[] { EffectType.Dot, EffectType.Slow, EffectType.Aoe },
			new[] { EffectType.Stun, EffectType.Damage },
		};
		foreach (LootType l in Enum.GetValues(typeof(LootType)))
		{
			LootDictionary d = Make<LootDictionary>(l.ToString(), lootTypes);
			d.lootType = l;
			d.toolTip = l + " module";
			d.effectType = effects[(int)l];
			int n = d.effectType.Length;
			// Every per-effect array has one entry per effect.
			foreach (FieldInfo f in typeof(LootDictionary).GetFields())
				if (f.FieldType.IsArray && f.Name != "effectType")
					f.SetValue(d, Array.CreateInstance(f.FieldType.GetElementType(), n));
			for (int i = 0; i < n; i++)
			{
				d.chance[i] = 0.1f * (i + 1);
				d.strength[i] = 0.2f + 0.1f * (int)l;
				d.duration[i] = 2 + i;
				d.ticks[i] = 5;
				d.cooldown[i] = 5;
				d.onAlways[i] = i == 0;
				d.onCritical[i] = i == 1;
				d.onKill[i] = i == 2;
			}
		}
	}

	// Loot left where an enemy died: the pointer over it collects it (SelectTower.GetLoot reads the name).
	static Transform LootPrefab(string name)
	{
		GameObject loot = Prefab(name, "Loot");
		loot.AddComponent<Renderer>();
		loot.AddComponent<BoxCollider>();
		return loot.transform;
	}

	// An enemy with the children EnemyHealth looks up; armour gives it an armoured model over the plain one.
	static EnemyHealth EnemyPrefab(string name, float health, float armour, float speed, Transform loot)
	{
		GameObject go = Prefab(name, "Enemy");
		EnemyHealth e = go.AddComponent<EnemyHealth>();
		go.AddComponent<WaypointProgressTracker>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<shaderGlow>();
		e.maxHealth = health;
		e.maxArmour = armour;
		e.hasArmour = armour > 0;
		e.speed = speed;
		e.lootPrefab = loot;
		e.coinPrefab = enemyCoin;
		e.destroyedPrefab = enemyBlood;
		e.deathSoundPrefab = enemyDeathSound;
		e.loseArmourPrefab = enemyLoseArmour;
		e.boostPrefab = enemyBoost;
		e.damageNumbersPrefab = enemyDamageNumbers;
		Transform t = go.transform;
		Make<HealthBar>("HealthBar", t).transform.localPosition = new Vector3(0, 2, 0);
		if (e.hasArmour)
		{
			Make<HealthBar>("ArmourBar", t).transform.localPosition = new Vector3(0, 2.3f, 0);
			e.withArmour = EnemyModel("Armoured Model", t);
		}
		e.withoutArmour = EnemyModel("Model", t);
		e.withoutArmour.gameObject.SetActive(!e.hasArmour);
		GameObject waypointTarget = Make("Waypoint Target Object", t);
		Make<ParticleSystem>("Damage Effect", t);
		Make<ParticleSystem>("Enrage Effect", t);
		Make<Renderer>("Selected", t);
		Make<AudioSource>("Scream Sound", t);
		Make<AudioSource>("Spawn Sound", t);
		SeekerMissile seeker = Make<SeekerMissile>("Seeker", t);
		seeker.onGround = true;
		seeker.targetObject = waypointTarget;
		return e;
	}

	static Transform EnemyModel(string name, Transform parent)
	{
		Transform model = Make<Renderer>(name, parent).transform;
		model.gameObject.AddComponent<Animation>();
		return model;
	}

	static Transform AllyPrefab()
	{
		AllyHealth ally = Prefab("Soldier").AddComponent<AllyHealth>();
		ally.gameObject.AddComponent<vp_FPPlayerDamageHandler>();   // used when useFPPlayerDamageHandler is set
		ally.damage = 10;
		ally.destroyedPrefab = enemyBlood;
		Make<HealthBar>("HealthBar", ally.transform).transform.localPosition = new Vector3(0, 2, 0);
		Make<ParticleSystem>("Shoot Effect", ally.transform);
		Make<AudioSource>("Shoot Audio", ally.transform);
		EnemyModel("Model", ally.transform);
		return ally.transform;
	}

	// Level1's tower side: buying and placing towers, the tower prefabs, selecting and managing a
	// tower (menu, info, upgrades, loot modules), the build spots and vehicles.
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

	// The camera and its rigs, on-screen camera buttons, the level's scenery effects and timers,
	// and the towers a level switches on by itself.
	static void BuildScreen(GameFlow gameFlow)
	{
		GameObject cam = Camera.main.gameObject;
		cam.AddComponent<MouseView>();
		cam.AddComponent<PinchZoom>();
		cam.AddComponent<TouchDrag>();

		// Rig 0, the main camera, goes back to the zone's reset place; rig 1 follows the selected tower with its own camera.
		SimpleActivatorMenu switcher = Make<SimpleActivatorMenu>("Camera Switcher (Mobile)");
		GameObject followRig = Make("Follow Camera", switcher.transform);
		followRig.AddComponent<AutoCam>();
		MainCamera("Follow Camera View", followRig.transform);
		followRig.SetActive(false);
		switcher.objects = new GameObject[] { cam, followRig };
		Transform places = Make("Camera Reset Positions").transform;
		gameFlow.camResetPositions = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			gameFlow.camResetPositions[i] = Make("Camera Zone " + i, places).transform;
			gameFlow.camResetPositions[i].position = new Vector3(i * 100, CameraHeight, 0);
			gameFlow.camResetPositions[i].rotation = Quaternion.Euler(90, 0, 0);
		}
		Transform buttons = Make("Camera Buttons").transform;
		ScreenButton("Zoom", buttons, 0.92f);
		ScreenButton("Home", buttons, 0.82f);

		// The build menu's tower icons in two sets, basic and advanced, swapped by a button.
		SwitchTowers sets = Make<SwitchTowers>("Tower Sets");
		sets.basic = Make("Basic Towers", sets.transform);
		sets.advanced = Make("Advanced Towers", sets.transform);
		foreach (string type in new[] { "Gun", "Cannon" }) Make<GUITexture>(type + " Icon", sets.basic.transform);
		foreach (string type in new[] { "Laser", "Rocket" }) Make<GUITexture>(type + " Icon", sets.advanced.transform);
		ScreenButton("SwitchTowers", sets.transform, 0.72f);

		// An outpost far off the map whose towers switch on by themselves, and saved tower templates cloned there.
		Transform gun = GameObject.Find("Buy Tower Menu").GetComponent<BuyTowerMenu>().towerPrefabs[0];
		EnableTowers outpost = Make<EnableTowers>("Outpost");
		outpost.turretAim = new TurretAim[2];
		TowerSpawner spawner = Make<TowerSpawner>("Tower Spawner");
		spawner.towers = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			outpost.turretAim[i] = OutpostTower(gun, "Outpost Gun " + (i + 1), outpost.transform, i).GetComponent<TurretAim>();
			spawner.towers[i] = OutpostTower(gun, "Saved Gun " + (i + 1), spawner.transform, i + 2);
			spawner.towers[i].SetActive(false);
		}

		// Ground for clicks and drags; its top lies under everything placed on the map.
		BoxCollider ground = Make<BoxCollider>("Ground");
		ground.size = new Vector3(2000, 1, 2000);
		ground.transform.position = new Vector3(0, -1.1f, 0);
		Make<ParticleSystem>("Go To Location").playOnAwake = false;
		Make<BoxCollider>("Supply Crate", null, "Dragable").transform.position = new Vector3(-20, 0.5f, -10);
		Make<BoxCollider>("Barricade", null, "Movable").transform.position = new Vector3(-25, 0.5f, -10);

		Transform scenery = Make("Scenery").transform;
		AwakeTimers awakeTimers = Make<AwakeTimers>("Awake Timers", scenery);
		awakeTimers.timeToAwake = new float[] { 2, 4 };
		awakeTimers.transformToAwake = new Transform[] { Effect("Wreck Fire", scenery), Effect("Wreck Smoke", scenery) };

		Seeker helicopter = Make<Seeker>("Helicopter", scenery);
		helicopter.targetObject = Make("Helipad", scenery);
		helicopter.targetObject.transform.position = new Vector3(30, 5, 20);
		helicopter.transform.position = new Vector3(-60, 10, 30);
		SpawnTimer spawnTimer = Make<SpawnTimer>("Spawn Timer", scenery);
		spawnTimer.gameObjects = new GameObject[] { Effect("Crows", scenery).gameObject, helicopter.gameObject };
		spawnTimer.spawnTimers = new float[] { 3, 8 };

		Transform tree = Make<Renderer>("Falling Tree", scenery).transform;
		RotationTimer fall = Make<RotationTimer>("Tree Fall", tree);
		fall.transform.rotation = Quaternion.Euler(0, 0, 90);
		fall.startTimer = 5;
		fall.endTimer = 2;
		fall.startEffect = Effect("Dust", fall.transform);
		fall.endEffect = Effect("Tree Smoke", fall.transform);
		fall.startEffect.gameObject.SetActive(false);
		fall.endEffect.gameObject.SetActive(false);

		AnimationLoop windmill = Make<AnimationLoop>("Windmill", scenery);
		windmill.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "Spin" };
		windmill.animName = "Spin";
		windmill.animSpeed = 0.5f;
		Make<OldAnimationSupport>("Flag", scenery).gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "Wave" };
		Make<SimpleRotation>("Floating Debris", scenery).gameObject.AddComponent<Renderer>();

		ReallySimpleParticleSpawner chimney = Make<ReallySimpleParticleSpawner>("Chimney", scenery);
		chimney.poolName = "Particles";
		chimney.prefab = Prefab("Smoke Puff").transform;
		chimney.prefab.gameObject.AddComponent<ParticleSystem>();
		chimney.prefab.gameObject.AddComponent<SelfDestruct>().timer = 3;

		PlayRandomAudio ambient = Make<PlayRandomAudio>("Ambient Sounds", scenery);
		ambient.cooldown = 6;
		ambient.sound = new AudioSource[3];
		for (int i = 0; i < 3; i++)
		{
			ambient.sound[i] = Make<AudioSource>("Ambient " + (i + 1), ambient.transform);
			ambient.sound[i].clip = new AudioClip { name = "Ambient " + (i + 1) };
			ambient.sound[i].playOnAwake = false;
		}
	}

	static GameObject OutpostTower(Transform prefab, string name, Transform parent, int i)
	{
		Transform tower = (Transform)UnityEngine.Object.Instantiate(prefab, new Vector3(-300, 0, i * 10), Quaternion.identity);
		tower.name = name;
		tower.parent = parent;
		return tower.gameObject;
	}

	// A placeholder effect: an object with a particle system.
	static Transform Effect(string name, Transform parent)
	{
		return Make<ParticleSystem>(name, parent).transform;
	}

	// An on-screen virtual button at the right edge, named after the button it presses.
	static void ScreenButton(string name, Transform parent, float y)
	{
		GUITexture texture = Make<GUITexture>(name, parent);
		texture.transform.position = new Vector3(0.96f, y, 0);
		texture.pixelInset = new Rect(-32, -32, 64, 64);
		texture.gameObject.AddComponent<Button>();
		texture.gameObject.AddComponent<FloatingButton>();
	}
}
