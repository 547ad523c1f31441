using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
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

		enemyCoin = MissionFx("Coin");
		enemyBlood = MissionFx("Blood");
		enemyLoseArmour = MissionFx("Armour Pieces");
		enemyBoost = MissionFx("Boost");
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
		zombie.minionsPrefab = orc.minionsPrefab = spawn.transform;
		boss.spawnsMinions = true;
		boss.minionsPrefab = zombie.transform;

		Transform sounds = Make("Wave Sounds").transform;
		GameObject[] sound = new GameObject[4];
		string[] soundNames = { "Default", "Zombie", "Orc", "Boss" };
		for (int i = 0; i < 4; i++)
		{
			sound[i] = Make<AudioSource>(soundNames[i], sounds).gameObject;
			sound[i].SetActive(false);
		}

		MissileAim missile = Prefab("Missile").AddComponent<MissileAim>();
		missile.explotionPrefab = MissionFx("Explosion");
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
				w.enemyPrefab = new Transform[] { zombie.transform, orc.transform };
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
		magicHit.destroyedPrefab = MissionFx("Magic Hit");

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

	static Transform MissionFx(string name)
	{
		GameObject fx = Prefab(name);
		fx.AddComponent<ParticleSystem>();
		return fx.transform;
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
		ally.damage = 10;
		ally.destroyedPrefab = enemyBlood;
		Make<HealthBar>("HealthBar", ally.transform).transform.localPosition = new Vector3(0, 2, 0);
		Make<ParticleSystem>("Shoot Effect", ally.transform);
		Make<AudioSource>("Shoot Audio", ally.transform);
		EnemyModel("Model", ally.transform);
		return ally.transform;
	}
}
