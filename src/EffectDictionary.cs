/*
 * Holds one EffectType and a set of public inspector flags for stats and behaviours. The component
 * has no logic, so the flags take effect only where other code reads them.
 */
using UnityEngine;

public class EffectDictionary : MonoBehaviour 
{
	public EffectType			effectType;
	public bool	affectsStrength;
	public bool	affectsSpeed;
	public bool	affectsReload;
	public bool	affectsRange;
	
	public bool	affectsAmmo;
	public bool affectsCritChance;
	public bool affectsCritMultiplier;
	
	public bool affectsXp;
	public bool affectsMetal;
	public bool affectsBio;
	public bool affectsLoot;
	
	public bool damageArmor, ignoreArmor, damage, slow, dot, kill, bounce, aoe, homing;
	public bool regenValue, regenAmmo;
	public bool stacking;
	public bool pull;
	public bool instantHit;
	public bool spawnAlly, spawnEnemy, spawnRandomEnemy;
	public bool charm;
}
