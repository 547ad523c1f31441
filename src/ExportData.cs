/*
 * Keeps the game's progress and tower settings as public fields on a component that survives scene
 * loads, and stores them as one binary file in the platform's persistent data folder. Awake builds
 * the path and loads once. Save copies every field into a fresh SaveDataTD and serializes it with
 * BinaryFormatter; Load does the reverse copy and then a small repair step. During Load,
 * SaveDataBinder limits rebuilt objects to primitives, enums, strings, TimeSpan, DateTime,
 * SaveDataTD and arrays of these. The field lists of both classes and both copy blocks must stay
 * in step.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;
using System.Security.Cryptography;

public class ExportData : MonoBehaviour {
	
	/// <summary>
	/// The snapshot last written by Save or read by Load; Save replaces it with a new object each
	/// time, so no values from an older snapshot carry over.
	/// </summary>
	private SaveDataTD data;
	/// <summary>
	/// Shared by Save and Load; each method opens it, uses it and closes it before returning.
	/// </summary>
	FileStream file;
	/// <summary>
	/// These initial values are the state of a new game: they stay in effect when no save file
	/// exists, and Load overwrites them when one does.
	/// </summary>
	public float credits = 200f;
	public float bio = 100f;
	public float feats = 0f;
	public float mana = 100f;
	public int wave = 0;
	public int episode = 1;
	public float wisardXp = 0f;
	public float nextLvlXp = 0f;
	public int wisardLvl = 1;
	public float manaRegen = 1f;
	public int soldiers = 2;
	public int totalStaff = 2;
	/// <summary>
	/// Array fields are handed over by reference in both directions. After Save, this component and
	/// the snapshot share the same arrays; after Load, the fields point at the arrays built by the
	/// formatter. Nothing checks that related arrays have matching lengths, and a null array is
	/// stored and restored as null.
	/// </summary>
	public bool[] sideMissionsCompleted;
	public int totalMissions = 0;
	public bool[] finishedLocations;
	public bool[] finishedBuildings;
	public BuildingType[] buildingTypes;
	public TimeSpan[] timeToFinish;
	public DateTime[] timeFinished;
	public int[] staffCount;
	public int[] repeatedCount;
	public int currentMission = 0;
	/// <summary>
	/// Set only in Awake, after Load has returned without throwing.
	/// </summary>
	private bool hasLoaded;
	public bool[] unlocked;
	public bool[] unlockable;
	public bool[] selectable;
	public int totalTowers = 0;
	public TowerType[] towerType;
	public TargetingType[] targetingType;
	public float[] maxRange;
	public float[] minDamage;
	public float[] maxDamage;
	public float[] critChance;
	public float[] critMultiplier;
	public float[] minFireSpeed;
	public float[] maxFireSpeed;
	public float[] minReloadTime;
	public float[] maxReloadTime;
	public int[] maxAmmo;
	public int[] price;
	public float[] xpFirstLvl;
	public float[] xpMultiplier;
	public float[] costFirstLvl;
	public float[] costMultiplier;
	public int[] level;
	public float[] xp;
	public int[] towerID;
	/// <summary>
	/// BinaryFormatter writes fields under their names, so this name, spelled as it is, is part of
	/// the file format shared with SaveDataTD.
	/// </summary>
	public float[] sellMupltiplier;
	public int[] kills;
	public float[] animationLength;
	
	public float[] upgradeMinDamage;
	public float[] upgradeMaxDamage;
	public float[] upgradeMinSpeed;
	public float[] upgradeMaxSpeed;
	public float[] upgradeMinReload;
	public float[] upgradeMaxReload;
	public float[] upgradeCritChance;
	public float[] upgradeCritMulti;
	public float[] upgradeMinRange;
	public float[] upgradeMaxRange;
	public float[] upgradeAmmo;
	public float[] upgradeXpRequired;
	
	public bool[] aoe;
	public float[] aoeRange;
	public float[] aoeDegrade;
	public bool[] projectile;
	public bool[] projectileSeeker;
	public bool[] hasLaser;
	public bool[] selfHit;
	public bool[] dontAim;
	public float[] aimAhead;
	public float[] costTargeting;
	
	public bool[] hasSlow;
	public bool[] hasSlowOnCrit;
	public float[] slowChance;
	public float[] slowDuration;
	public float[] slowDegrade;
	public bool[] locksAimOnAttack;
	
	public bool[] hasDot;
	public bool[] hasDotOnCrit;
	public float[] dotChance;
	public float[] dotDuration;
	public float[] dotMultiplier;
	public int[] dotTicks;
	public bool[] hasStackingDot;
	
	public bool[] hasAnimation;
	public string[] animationName;
	public float[] posX;
	public float[] posY;
	public float[] posZ;
	public int[] zone;
	
	
	
	/// <summary>
	/// A single formatter serves both directions. The binder that Load assigns stays on it for
	/// every later Load.
	/// </summary>
	BinaryFormatter bf = new BinaryFormatter();
	
	/// <summary>
	/// Set in Awake, so Save and Load depend on Awake having run first.
	/// </summary>
	string fileNamePath;
	
	/// <summary>
	/// DontDestroyOnLoad keeps this object alive across scene loads, and its state stays
	/// with it; the hasLoaded flag means each instance reads the save file at most once.
	/// </summary>
	void Awake () {
		// The engine lets persistentDataPath be read only once the component lives, not in a field
		// initializer.
		fileNamePath = Application.persistentDataPath + "/tdInfo.dat";
		DontDestroyOnLoad(transform.gameObject);
		if (hasLoaded == false) {
			Load();
			hasLoaded = true;
		}
	}
	
	void Start ()
	{
		
	}
	
	/// <summary>
	/// Every field listed in SaveDataTD has to be copied here, or that value goes into the file
	/// with its default.
	/// </summary>
	public void Save()
	{
		data = new SaveDataTD();
		
		data.wave = wave;
		data.episode = episode;
		data.credits = credits;
		data.bio = bio;
		data.soldiers = soldiers;
		data.totalStaff = totalStaff;
		data.mana = mana;
		data.feats = feats;
		data.wisardXp = wisardXp;
		data.nextLvlXp = nextLvlXp;
		data.wisardLvl = wisardLvl;
		data.manaRegen = manaRegen;
		data.sideMissionsCompleted = sideMissionsCompleted;
		data.totalMissions = totalMissions;
		data.finishedLocations = finishedLocations;
		data.finishedBuildings = finishedBuildings;
		data.buildingTypes = buildingTypes;
		data.timeToFinish = timeToFinish;
		data.timeFinished = timeFinished;
		data.staffCount = staffCount;
		data.repeatedCount = repeatedCount;
		data.currentMission = currentMission;
		data.unlocked = unlocked;
		data.unlockable = unlockable;
		data.selectable = selectable;
		data.totalTowers = totalTowers;
		data.towerType = towerType;
		data.targetingType = targetingType;
		data.maxRange = maxRange;
		data.minDamage = minDamage;
		data.maxDamage = maxDamage;
		data.critChance = critChance;
		data.critMultiplier = critMultiplier;
		data.minFireSpeed = minFireSpeed;
		data.maxFireSpeed = maxFireSpeed;
		data.minReloadTime = minReloadTime;
		data.maxReloadTime = maxReloadTime;
		data.maxAmmo = maxAmmo;
		data.price = price;
		data.xpFirstLvl = xpFirstLvl;
		data.xpMultiplier = xpMultiplier;
		data.costFirstLvl = costFirstLvl;
		data.costMultiplier = costMultiplier;
		data.level = level;
		data.xp = xp;
		data.towerID = towerID;
		data.sellMupltiplier = sellMupltiplier;
		data.kills = kills;
		data.animationLength = animationLength;
		data.upgradeMinDamage = upgradeMinDamage;
		data.upgradeMaxDamage = upgradeMaxDamage;
		data.upgradeMinSpeed = upgradeMinSpeed;
		data.upgradeMaxSpeed = upgradeMaxSpeed;
		data.upgradeMinReload = upgradeMinReload;
		data.upgradeMaxReload = upgradeMaxReload;
		data.upgradeCritChance = upgradeCritChance;
		data.upgradeCritMulti = upgradeCritMulti;
		data.upgradeMinRange = upgradeMinRange;
		data.upgradeMaxRange = upgradeMaxRange;
		data.upgradeAmmo = upgradeAmmo;
		data.upgradeXpRequired = upgradeXpRequired;
		data.aoe = aoe;
		data.aoeRange = aoeRange;
		data.aoeDegrade = aoeDegrade;
		data.projectile = projectile;
		data.projectileSeeker = projectileSeeker;
		data.hasLaser = hasLaser;
		data.selfHit = selfHit;
		data.dontAim = dontAim;
		data.aimAhead = aimAhead;
		data.costTargeting = costTargeting;
		data.hasSlow = hasSlow;
		data.hasSlowOnCrit = hasSlowOnCrit;
		data.slowChance = slowChance;
		data.slowDuration = slowDuration;
		data.slowDegrade = slowDegrade;
		data.locksAimOnAttack = locksAimOnAttack;
		data.hasDot = hasDot;
		data.hasDotOnCrit = hasDotOnCrit;
		data.dotChance = dotChance;
		data.dotDuration = dotDuration;
		data.dotMultiplier = dotMultiplier;
		data.dotTicks = dotTicks;
		data.hasStackingDot = hasStackingDot;
		data.hasAnimation = hasAnimation;
		data.animationName = animationName;
		data.posX = posX;
		data.posY = posY;
		data.posZ = posZ;
		data.zone = zone;
		
		// File.Create truncates any existing file, so each save replaces the whole file and keeps
		// no older copy.
		Debug.Log("Saving file: " + fileNamePath);
		file = File.Create(fileNamePath);
		bf.Serialize(file, data);
		file.Close();
	}
	
	/// <summary>
	/// Does nothing when no save file exists, which leaves the initial values in place.
	/// </summary>
	public void Load()
	{
		if (File.Exists(fileNamePath)) {
			Debug.Log("Loading file: " + fileNamePath);
			file = File.Open(fileNamePath, FileMode.Open);
			// The binder must be in place before Deserialize, because it is consulted for every
			// type named in the stream.
			bf.Binder = new SaveDataBinder();
			// The finally block closes the file even when the binder or the formatter throws. The
			// exception still leaves Load before any field is touched, so the component keeps its
			// earlier values and, when called from Awake, hasLoaded stays false.
			try {
				data = (SaveDataTD)bf.Deserialize(file);
			} finally {
				file.Close();
			}
			
			// Copying starts only once the file is closed and the snapshot is fully built, so all
			// values come from the same saved state.
			wave = data.wave;
			episode = data.episode;
			credits = data.credits;
			bio = data.bio;
			soldiers = data.soldiers;
			totalStaff = data.totalStaff;
			mana = data.mana;
			feats = data.feats;
			wisardXp = data.wisardXp;
			nextLvlXp = data.nextLvlXp;
			wisardLvl = data.wisardLvl;
			manaRegen = data.manaRegen;
			sideMissionsCompleted = data.sideMissionsCompleted;
			totalMissions = data.totalMissions;
			finishedLocations = data.finishedLocations;
			finishedBuildings = data.finishedBuildings;
			buildingTypes = data.buildingTypes;
			timeToFinish = data.timeToFinish;
			timeFinished = data.timeFinished;
			staffCount = data.staffCount;
			repeatedCount = data.repeatedCount;
			currentMission = data.currentMission;
			unlocked = data.unlocked;
			unlockable = data.unlockable;
			selectable = data.selectable;
			totalTowers = data.totalTowers;
			towerType = data.towerType;
			targetingType = data.targetingType;
			maxRange = data.maxRange;
			minDamage = data.minDamage;
			maxDamage = data.maxDamage;
			critChance = data.critChance;
			critMultiplier = data.critMultiplier;
			minFireSpeed = data.minFireSpeed;
			maxFireSpeed = data.maxFireSpeed;
			minReloadTime = data.minReloadTime;
			maxReloadTime = data.maxReloadTime;
			maxAmmo = data.maxAmmo;
			price = data.price;
			xpFirstLvl = data.xpFirstLvl;
			xpMultiplier = data.xpMultiplier;
			costFirstLvl = data.costFirstLvl;
			costMultiplier = data.costMultiplier;
			level = data.level;
			xp = data.xp;
			towerID = data.towerID;
			sellMupltiplier = data.sellMupltiplier;
			kills = data.kills;
			animationLength = data.animationLength;
			upgradeMinDamage = data.upgradeMinDamage;
			upgradeMaxDamage = data.upgradeMaxDamage;
			upgradeMinSpeed = data.upgradeMinSpeed;
			upgradeMaxSpeed = data.upgradeMaxSpeed;
			upgradeMinReload = data.upgradeMinReload;
			upgradeMaxReload = data.upgradeMaxReload;
			upgradeCritChance = data.upgradeCritChance;
			upgradeCritMulti = data.upgradeCritMulti;
			upgradeMinRange = data.upgradeMinRange;
			upgradeMaxRange = data.upgradeMaxRange;
			upgradeAmmo = data.upgradeAmmo;
			upgradeXpRequired = data.upgradeXpRequired;
			aoe = data.aoe;
			aoeRange = data.aoeRange;
			aoeDegrade = data.aoeDegrade;
			projectile = data.projectile;
			projectileSeeker = data.projectileSeeker;
			hasLaser = data.hasLaser;
			selfHit = data.selfHit;
			dontAim = data.dontAim;
			aimAhead = data.aimAhead;
			costTargeting = data.costTargeting;
			hasSlow = data.hasSlow;
			hasSlowOnCrit = data.hasSlowOnCrit;
			slowChance = data.slowChance;
			slowDuration = data.slowDuration;
			slowDegrade = data.slowDegrade;
			locksAimOnAttack = data.locksAimOnAttack;
			hasDot = data.hasDot;
			hasDotOnCrit = data.hasDotOnCrit;
			dotChance = data.dotChance;
			dotDuration = data.dotDuration;
			dotMultiplier = data.dotMultiplier;
			dotTicks = data.dotTicks;
			hasStackingDot = data.hasStackingDot;
			hasAnimation = data.hasAnimation;
			animationName = data.animationName;
			posX = data.posX;
			posY = data.posY;
			posZ = data.posZ;
			zone = data.zone;
			
			// Runs last, so repairs act on the values just loaded; Save never calls it.
			VerifyData();
			
		}
		
	}
	
	/// <summary>
	/// Repairs only the wizard level. Any value below 1, for example 0 or -3, becomes 1. No other
	/// field is checked.
	/// </summary>
	void VerifyData() {
		// Fix errors
		if (wisardLvl < 1) {
			wisardLvl = 1;
		}
	}
}

// Only lets the save file's own data types be read back.
sealed class SaveDataBinder : SerializationBinder {
	/// <summary>
	/// Resolves the name the stream gives and accepts it only if the type, after all array levels
	/// are removed, is on the allowed list; otherwise it throws SerializationException and
	/// deserialization stops.
	/// </summary>
	public override Type BindToType(string assemblyName, string typeName) {
		// Type.GetType returns null for a name it cannot resolve, and the check below turns that
		// into a rejection.
		Type type = Type.GetType(typeName + ", " + assemblyName);
		Type checkedType = type;
		// Removes array levels one by one, so for a two-level float array the check sees Single,
		// and for a string array it sees String.
		while (checkedType != null && checkedType.IsArray) {
			checkedType = checkedType.GetElementType();
		}
		// Enums are admitted as a group, so every enum type that resolves passes, not only the
		// ones SaveDataTD uses.
		if (checkedType == null || !(checkedType.IsPrimitive || checkedType.IsEnum || checkedType == typeof(string) || checkedType == typeof(TimeSpan) || checkedType == typeof(DateTime) || checkedType == typeof(SaveDataTD))) {
			throw new SerializationException("Unexpected type in save file: " + typeName);
		}
		return type;
	}
}

/// <summary>
/// BinaryFormatter requires the Serializable mark. Its field names and types make up the stored
/// format that SaveDataBinder and older files have to match.
/// </summary>
[Serializable]
class SaveDataTD {
	public float credits;
	public float bio;
	public float feats;
	public float mana;
	public int wave;
	public int episode;
	public float wisardXp;
	public float nextLvlXp;
	public int wisardLvl;
	public float manaRegen;
	public int soldiers;
	public int totalStaff;
	public bool[] sideMissionsCompleted;
	public int totalMissions;
	public bool[] finishedLocations;
	public bool[] finishedBuildings;
	public BuildingType[] buildingTypes;
	public TimeSpan[] timeToFinish;
	public DateTime[] timeFinished;
	public int[] staffCount;
	public int[] repeatedCount;
	public int currentMission;
	public bool[] unlocked;
	public bool[] unlockable;
	public bool[] selectable;
	public int totalTowers;
	public TowerType[] towerType;
	public TargetingType[] targetingType;
	public float[] maxRange;
	public float[] minDamage;
	public float[] maxDamage;
	public float[] critChance;
	public float[] critMultiplier;
	public float[] minFireSpeed;
	public float[] maxFireSpeed;
	public float[] minReloadTime;
	public float[] maxReloadTime;
	public int[] maxAmmo;
	public int[] price;
	public float[] xpFirstLvl;
	public float[] xpMultiplier;
	public float[] costFirstLvl;
	public float[] costMultiplier;
	public int[] level;
	public float[] xp;
	public int[] towerID;
	public float[] sellMupltiplier;
	public int[] kills;
	public float[] animationLength;
	
	public float[] upgradeMinDamage;
	public float[] upgradeMaxDamage;
	public float[] upgradeMinSpeed;
	public float[] upgradeMaxSpeed;
	public float[] upgradeMinReload;
	public float[] upgradeMaxReload;
	public float[] upgradeCritChance;
	public float[] upgradeCritMulti;
	public float[] upgradeMinRange;
	public float[] upgradeMaxRange;
	public float[] upgradeAmmo;
	public float[] upgradeXpRequired;
	
	public bool[] aoe;
	public float[] aoeRange;
	public float[] aoeDegrade;
	public bool[] projectile;
	public bool[] projectileSeeker;
	public bool[] hasLaser;
	public bool[] selfHit;
	public bool[] dontAim;
	public float[] aimAhead;
	public float[] costTargeting;
	
	public bool[] hasSlow;
	public bool[] hasSlowOnCrit;
	public float[] slowChance;
	public float[] slowDuration;
	public float[] slowDegrade;
	public bool[] locksAimOnAttack;
	
	public bool[] hasDot;
	public bool[] hasDotOnCrit;
	public float[] dotChance;
	public float[] dotDuration;
	public float[] dotMultiplier;
	public int[] dotTicks;
	public bool[] hasStackingDot;
	
	public bool[] hasAnimation;
	public string[] animationName;
	public float[] posX;
	public float[] posY;
	public float[] posZ;
	public int[] zone;
	
	
	
	
}
