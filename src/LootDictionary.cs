/*
 * Holds the settings for one loot type as arrays of per-effect values edited in the Inspector. At
 * Start, each entry of effectType is matched to the EffectDictionary with the same effect type
 * among the children of the scene object named "Effect Types". Each match is stored at the same
 * index in effectDictionary.
 */
using UnityEngine;

public class LootDictionary : MonoBehaviour {
 
	
	public LootType lootType;
	public string toolTip;
	
	public EffectType[] effectType;
	/// <summary>
	/// Hidden in the Inspector because Start fills it, with one slot for each entry of effectType.
	/// </summary>
	[HideInInspector] public EffectDictionary[] effectDictionary;
	
	public float[] chance;
	public float[] strength;
	public float[] areaOfEffect;
	public float[] duration;
	public float[] ticks;
	public float[] cooldown;
	public float[] stacking;
	
	public bool[] onAlways;
	public bool[] buffsOtherTowers;
	public bool[] chanceBased;
	public bool[] onCooldown;
	public bool[] onStun;
	public bool[] onSlowed;
	public bool[] onKill;
	public bool[] onDamaged;
	public bool[] onDestroyed;
	public bool[] onDot;
	public bool[] onArmored;
	public bool[] onUnarmored;
	public bool[] onDestroyArmor;
	public bool[] onEating;
	public bool[] onScreaming;	
	public bool[] onEnemyMinionSpawned;
	public bool[] onAllyMinionSpawned;
	public bool[] onEnrage;
	public bool[] onCritical;
	public bool[] onResurrect;
	public bool[] onBoss;
	public bool[] onWave;
	public bool[] onSpawnsMinions;
	public bool[] disableIfConditionMeet;
	public bool[] randomLocation;
	public bool[] randomOfAllEffects;
	public bool[] lingeringEffectAtLocation;
	public bool[] onSpesificCondition;
	public EffectType[] condition;
	
	public bool[] parentVisualEffects;
	public Transform[] impactVisualEffectPrefab;
	public Transform[] towerVisualEffectPrefab;
	

	void Start () {
		effectDictionary = new EffectDictionary[effectType.Length];
		
		Transform effectTypesTransform = GameObject.Find("Effect Types").transform;
		// Collects the EffectDictionary of every child first, so each lookup scans a plain array.
		EffectDictionary[] effectDictionarys = new EffectDictionary[effectTypesTransform.childCount];
		
		
		for (int i = 0; i < effectTypesTransform.childCount; i++){
			effectDictionarys[i] = effectTypesTransform.GetChild(i).GetComponent<EffectDictionary>();
		}
		
		for (int i = 0; i < effectDictionary.Length; i++) {
			effectDictionary[i] = MatchEffect(effectType[i], effectDictionarys);
		}
	}
	
	/// <summary>
	/// A linear search that returns the first match; when no child has the type, it logs the type's
	/// name and returns null, which leaves that slot empty.
	/// </summary>
	EffectDictionary MatchEffect (EffectType effectType, EffectDictionary[] effectDictionary) {
		for (int i = 0; i < effectDictionary.Length; i++) {
		
			if (effectType == effectDictionary[i].effectType){
				return effectDictionary[i];
				
			}
		}
		Debug.Log("Could not find [" + effectType.ToString() + "] in Effect Types");
		return null;
	}
}
