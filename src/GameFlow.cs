using UnityEngine;
using System.Collections;

// Runs the missions of the map scene: loads the saved progress into the scene, starts a mission
// with its stories and waves, ends it won or lost, and saves.
public class GameFlow : MonoBehaviour {
	public int currentMission;

	// Per mission, indexed like MapControl's locations.
	public SpawnEnemies[] waves;
	public StoryDialog[] startStories;
	public StoryDialog[] endStories;
	public string[] sideMissions;

	// Per zone, indexed by MapControl.zoneLocations.
	public Transform[] buildZones;
	public Transform[] camResetPositions;

	// One window per tower type that a feat can make unlockable.
	public StoryUnlocking[] unlockings;

	private Bank bank;
	private MapControl mapControl;
	private SlideInOut slideInOut;
	private BuyTower buyTower;
	private BuyTowerMenu buyTowerMenu;
	private Transform towers;
	private Transform enemies;
	private Transform destroyedEnemies;
	private Log log;
	private StoryDialog story;
	private bool playing;

	// Runs before every other script's Start, so they start with the saved values.
	void Awake () {
		bank = GameObject.Find ("Bank").GetComponent<Bank>();
		mapControl = GameObject.Find ("Map").GetComponent<MapControl>();
		slideInOut = GameObject.Find ("Map").GetComponent<SlideInOut>();
		buyTower = GameObject.Find ("Buy Tower").GetComponent<BuyTower>();
		buyTowerMenu = GameObject.Find ("Buy Tower Menu").GetComponent<BuyTowerMenu>();
		towers = GameObject.Find ("Towers").transform;
		enemies = GameObject.Find ("Enemies").transform;
		destroyedEnemies = GameObject.Find ("Destroyed Enemies").transform;
		log = GameObject.Find ("Log").GetComponent<Log>();
		GameObject exportData = GameObject.FindGameObjectWithTag ("ExportData");
		if (exportData) {
			Import (exportData.GetComponent<ExportData>());
		}
		buyTower.SetBuildZone (buildZones[GetZone ()]);
	}

	// The map comes into view once the level stands, when every script has started.
	IEnumerator Start () {
		yield return null;
		slideInOut.ToggleMap ();
	}

	private void Import (ExportData data) {
		bank.startingCredits = data.credits;
		bank.bio = data.bio;
		bank.feats = data.feats;
		bank.mana = data.mana;
		bank.wisardXp = data.wisardXp;
		bank.wisardLvl = data.wisardLvl;
		bank.manaRegen = data.manaRegen;
		bank.soldiers = data.soldiers;
		bank.totalStaff = data.totalStaff;
		currentMission = data.currentMission;
		// Map and build menu arrays exist once a game has been saved.
		if (data.totalMissions > 0) {
			mapControl.totalMissions = data.totalMissions;
			mapControl.finishedLocations = data.finishedLocations;
			mapControl.finishedBuildings = data.finishedBuildings;
			mapControl.buildingTypes = data.buildingTypes;
			mapControl.timeToFinish = data.timeToFinish;
			mapControl.timeFinished = data.timeFinished;
			mapControl.staffCount = data.staffCount;
			mapControl.repeatedCount = data.repeatedCount;
			buyTowerMenu.unlocked = data.unlocked;
			buyTowerMenu.unlockable = data.unlockable;
			buyTowerMenu.selectable = data.selectable;
		}
		for (int i = 0; i < data.totalTowers; i++) {
			// A tower on a vehicle (zone -1) is placed without a build spot.
			if (data.zone[i] >= 0) {
				buyTower.SetBuildZone (buildZones[data.zone[i]]);
			}
			Vector3 pos = new Vector3 (data.posX[i], data.posY[i], data.posZ[i]);
			TurretAim t = buyTower.ImportPlace (data.towerType[i], pos, data.zone[i] < 0).GetComponent<TurretAim>();
			t.level = data.level[i];
			t.xp = data.xp[i];
			t.minDamage = data.minDamage[i];
			t.maxDamage = data.maxDamage[i];
			t.minFireSpeed = data.minFireSpeed[i];
			t.maxFireSpeed = data.maxFireSpeed[i];
			t.maxRange = data.maxRange[i];
			t.critChance = data.critChance[i];
			t.critMultiplier = data.critMultiplier[i];
			t.targetingType = data.targetingType[i];
			t.kills = data.kills[i];
			t.zone = data.zone[i];
		}
	}

	public void AutoSave () {
		ExportData data = GameObject.FindGameObjectWithTag ("ExportData").GetComponent<ExportData>();
		data.credits = bank.credits;
		data.bio = bank.bio;
		data.feats = bank.feats;
		data.mana = bank.mana;
		data.wisardXp = bank.wisardXp;
		data.nextLvlXp = bank.nextLvlXp;
		data.wisardLvl = bank.wisardLvl;
		data.manaRegen = bank.manaRegen;
		data.soldiers = bank.soldiers;
		data.totalStaff = bank.totalStaff;
		data.currentMission = currentMission;
		data.wave = GetWave ().currentWave;
		data.totalMissions = mapControl.totalMissions;
		data.finishedLocations = mapControl.finishedLocations;
		data.finishedBuildings = mapControl.finishedBuildings;
		data.buildingTypes = mapControl.buildingTypes;
		data.timeToFinish = mapControl.timeToFinish;
		data.timeFinished = mapControl.timeFinished;
		data.staffCount = mapControl.staffCount;
		data.repeatedCount = mapControl.repeatedCount;
		data.unlocked = buyTowerMenu.unlocked;
		data.unlockable = buyTowerMenu.unlockable;
		data.selectable = buyTowerMenu.selectable;

		int n = towers.childCount;
		data.totalTowers = n;
		data.towerType = new TowerType[n];
		data.targetingType = new TargetingType[n];
		data.level = new int[n];
		data.xp = new float[n];
		data.minDamage = new float[n];
		data.maxDamage = new float[n];
		data.minFireSpeed = new float[n];
		data.maxFireSpeed = new float[n];
		data.maxRange = new float[n];
		data.critChance = new float[n];
		data.critMultiplier = new float[n];
		data.kills = new int[n];
		data.zone = new int[n];
		data.posX = new float[n];
		data.posY = new float[n];
		data.posZ = new float[n];
		for (int i = 0; i < n; i++) {
			Transform tower = towers.GetChild (i);
			TurretAim t = tower.GetComponent<TurretAim>();
			data.towerType[i] = t.towerType;
			data.targetingType[i] = t.targetingType;
			data.level[i] = t.level;
			data.xp[i] = t.xp;
			data.minDamage[i] = t.minDamage;
			data.maxDamage[i] = t.maxDamage;
			data.minFireSpeed[i] = t.minFireSpeed;
			data.maxFireSpeed[i] = t.maxFireSpeed;
			data.maxRange[i] = t.maxRange;
			data.critChance[i] = t.critChance;
			data.critMultiplier[i] = t.critMultiplier;
			data.kills[i] = t.kills;
			data.zone[i] = t.zone;
			data.posX[i] = tower.position.x;
			data.posY[i] = tower.position.y;
			data.posZ[i] = tower.position.z;
		}
		data.Save ();
	}

	// The map's confirmed choice: the map slides away, the mission's zone gets the build spots
	// and its start story shows.
	public void StartMission (int m) {
		currentMission = m;
		slideInOut.ToggleMap ();
		buyTower.SetBuildZone (buildZones[GetZone ()]);
		ShowStory (startStories[m]);
	}

	private void ShowStory (StoryDialog s) {
		story = s;
		story.gameObject.SetActive (true);
	}

	// After a start story the waves begin; after an end story the map comes back.
	public void FinishedStory () {
		story.gameObject.SetActive (false);
		if (story.start) {
			GetWave ().gameObject.SetActive (true);
			playing = true;
		} else {
			buyTower.HideBuildZone ();
			GetWave ().gameObject.SetActive (false);
			ClearEnemies ();
			slideInOut.ToggleMap ();
		}
	}

	public void FinishedMission () {
		playing = false;
		mapControl.FinishedLocation (currentMission);
		AutoSave ();
		ShowStory (endStories[currentMission]);
	}

	// Called by every enemy that finds no tower or ally left; only the first call ends the mission.
	public void LoseMission () {
		if (playing) {
			playing = false;
			log.AddText ("\nMission " + (currentMission + 1) + " lost!");
			GetWave ().gameObject.SetActive (false);
			ClearEnemies ();
			slideInOut.ToggleMap ();
		}
	}

	// An ended mission takes its enemies with it, fallen ones too, so the next starts with its own.
	private void ClearEnemies () {
		foreach (Transform enemy in enemies) {
			Destroy (enemy.gameObject);
		}
		foreach (Transform enemy in destroyedEnemies) {
			Destroy (enemy.gameObject);
		}
	}

	public void Boss () {
		log.AddText ("\nBoss wave!");
	}

	public void BossVictory () {
		bank.feats++;
	}

	// Offers up to three tower types that are neither unlocked nor unlockable.
	public void UnlockSelection () {
		if (bank.feats > 0) {
			int shown = 0;
			for (int i = 0; i < unlockings.Length && shown < 3; i++) {
				int t = TowerIndex (unlockings[i].towerType);
				if (!buyTowerMenu.unlocked[t] && !buyTowerMenu.unlockable[t]) {
					unlockings[i].ShowChoice (shown);
					shown++;
				}
			}
		}
	}

	public void UnlockTower (TowerType type) {
		buyTowerMenu.unlockable[TowerIndex (type)] = true;
		bank.feats--;
		for (int i = 0; i < unlockings.Length; i++) {
			unlockings[i].Reset ();
		}
		AutoSave ();
	}

	private int TowerIndex (TowerType type) {
		int index = 0;
		for (int i = 0; i < buyTowerMenu.towerPrefabs.Length; i++) {
			if (buyTowerMenu.towerPrefabs[i].GetComponent<TurretAim>().towerType == type) {
				index = i;
			}
		}
		return index;
	}

	public string GetSideMission () {
		return sideMissions[currentMission];
	}

	public int GetZone () {
		return mapControl.zoneLocations[currentMission];
	}

	public Transform GetCamResetPos () {
		return camResetPositions[GetZone ()];
	}

	public SpawnEnemies GetWave () {
		return waves[currentMission];
	}
}
