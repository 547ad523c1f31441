/*
 * Writes the selected tower's stats into this object's GUIText every frame once SetTower has been
 * called, and leaves the text untouched until then.
 */
using UnityEngine;

[RequireComponent (typeof(GUIText))]

public class TowerInfo : MonoBehaviour 
{
	private TurretAim turretAim;
	private bool turretSelected;
	
	/// <summary>
	/// Placeholder numbers index the array built in Update, so entries must stay in the same order;
	/// {7:0%} shows crit chance as a percent, e.g. 0.25 prints 25%.
	/// </summary>
	string display = "Level: {0:0}" +
    				"\nDamage: {1:0.0}/{2:0.0}" +
    				"\nAtkSpeed: {3:0.0}/{4:0.0}" +
    				"\nTurnSpeed: {5:0.0}/{6:0.0}" +
    				"\nCrit: {7:0%}/*{8:0}" +
    				"\nRange: {9:0}/{10:0}" +
    				"\nReload: {11:0}/{12:0}" +
    				"\nAmmo: {13:0}/{14:0}" +
    				"\nXp: {15:0}/{16:0}" +
    				"\nMove: {17:0}/{18:0}" +
    				"\nBuild: {19:0}/{20:0}" +
    				"\nPower: {21:0}" +
    				"\nValue: {22:0}" +
    				"\nXpPerLvl: {23:0}/*{24:0}" +
    				"\nGoldPerLvl: {25:0}/*{26:0}" +
    				"\nTargeting: {27:0}" +
    				"\nUpgrade: {28:0}/{29:0}" +
					"\n";

	void Start () 
	{
	    if (Screen.height > 800)
	    {
            // Doubles the font size on screens taller than 800 pixels, e.g. 14 becomes 28.
            guiText.fontSize = Mathf.CeilToInt(guiText.fontSize * 2.0f);
	    }
	}
	
	void Update () 
	{
		if (turretSelected)
		{
			// Holds 30 entries for placeholders 0 to 29. Derived values scale with level, e.g.
			// level 3, costFirstLvl 100 and costMultiplier 1.5 give an upgrade cost of 450.
			object[] anyData = new object[] {
					turretAim.level, 
					
					turretAim.minDamage, 
					turretAim.maxDamage,
					
					turretAim.minFireSpeed,
					turretAim.maxFireSpeed,
					
					turretAim.minRotationSpeed, 
					turretAim.maxRotationSpeed,
					
					turretAim.critChance,
					turretAim.critMultiplier,

					turretAim.minRange,
					turretAim.maxRange,
					
					turretAim.minReloadTime,
					turretAim.maxReloadTime,
					
					turretAim.currentAmmo,
					turretAim.maxAmmo,
					
					turretAim.xp,
					
					turretAim.xpFirstLvl * turretAim.level * turretAim.xpMultiplier,
					
					turretAim.moveTime,
					turretAim.moveCost, 
					turretAim.buildTime,
					turretAim.price, 
					turretAim.powerUsage,
					turretAim.currentValue,
					
					turretAim.xpFirstLvl * turretAim.xpMultiplier,
					
					turretAim.xpMultiplier,

					turretAim.costFirstLvl * turretAim.costMultiplier,
					
					turretAim.costMultiplier,
					
					turretAim.targetingType.ToString(),
					
					turretAim.upgradeTime,
					
					turretAim.costFirstLvl * turretAim.level * turretAim.costMultiplier
					};
		    
			guiText.text = string.Format (display, anyData); 
		}
	}
	
	public void SetTower (Transform newTower)
	{
		turretAim = newTower.GetComponent<TurretAim>();
		// The tower must carry a TurretAim, since Update reads it without a null check.
		turretSelected = true;
	}
}
