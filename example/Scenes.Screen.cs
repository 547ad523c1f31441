using UnityEngine;

public static partial class Scenes
{
	// The camera and its rigs, on-screen camera buttons, the level's scenery effects and timers,
	// and the towers a level switches on by itself.
	static void BuildScreen(GameFlow gameFlow)
	{
		GameObject cam = Camera.main.gameObject;
		cam.AddComponent<MouseView>();
		cam.AddComponent<PinchZoom>();
		cam.AddComponent<TouchDrag>();

		// Rig 0 goes back to the zone's reset place, rig 1 follows the selected tower.
		SimpleActivatorMenu switcher = Make<SimpleActivatorMenu>("Camera Switcher (Mobile)");
		GameObject followRig = Make("Follow Camera", switcher.transform);
		followRig.AddComponent<AutoCam>();
		followRig.SetActive(false);
		switcher.objects = new GameObject[] { Make("Reset Camera", switcher.transform), followRig };
		Transform places = Make("Camera Reset Positions").transform;
		gameFlow.camResetPositions = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			gameFlow.camResetPositions[i] = Make("Camera Zone " + i, places).transform;
			gameFlow.camResetPositions[i].position = new Vector3(i * 100, 50, 0);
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
		Transform tower = (Transform)Object.Instantiate(prefab, new Vector3(-300, 0, i * 10), Quaternion.identity);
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
