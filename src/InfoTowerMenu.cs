/*
 * Shows a draggable GUI window with the stats of the tower in currentTower, read from its
 * TurretAim component. Update watches for a new tower or a change in ammo or level, and only then
 * rebuilds the two argument arrays. OnGUI formats those arrays into the window text every frame,
 * so each array must keep the placeholder order of its format string.
 */
using UnityEngine;

public class InfoTowerMenu : MonoBehaviour {
	
	public GUISkin mySkin;

	
	public Transform currentTower;
	private Transform lastTower;
	private TurretAim turretAim;
	
	private Vector2 scrollPosition;
	/// <summary>
	/// The window starts 800 pixels from the right edge and 240 from the bottom; ClampToScreen then
	/// keeps part of it visible.
	/// </summary>
	private Rect windowRect = new Rect (Screen.width-800,Screen.height-240, 400, 550);
	public bool details= true;
	
	private float splash;
	private float dot;
	private float slow;
	
	private float price;
	private string priceType;
	
	private int lastAmmo;
	private int lastLevel;
	
	
	private string[] loot= new string[3];
	
	private object[] argsTop;
	
	private object[] argsBottom;
	
	private string displayTop = "{0} price: {1:0.0}\nDamage per sec: {2:0.0}\nModules: {3}{4}{5}";
	private string displayBottom = "Damage: {0:0.0} - {1:0.0}\nSpeed: {2:0.0} - {3:0.0} shots/sec\nRange: {4:0}\nAmmo: {5:0} / {6:0}\nReload: {7:0} - {8:0} sec\nCritical: {9:0}% / x {10:0}\nSplash range: {11:0}\nSlow effect: {12:0}%\nDamage over time: {13:0} sec\nUpgrade bonus: {14:0}%";
	
	
	void Start (){
		turretAim = currentTower.GetComponent<TurretAim>();
	}
	
	void Update (){
		// The cached ammo and level are reset whenever the tower changes, so the else branch only
		// compares values from the same tower.
		if (lastTower != currentTower){
			turretAim = currentTower.GetComponent<TurretAim>();
			UpdateTowerStats();			
			lastTower = currentTower;
			lastAmmo = turretAim.currentAmmo;
			lastLevel = turretAim.level;
			
		}
		else if (turretAim){
			if (turretAim.currentAmmo != lastAmmo || turretAim.level != lastLevel){
				UpdateTowerStats ();
				lastAmmo = turretAim.currentAmmo;
				lastLevel = turretAim.level;
			}
		}
	}
	
	void UpdateTowerStats (){	
		if (turretAim.aoe){
			splash = turretAim.aoeRange;
		}
		else {splash = 0;}
		
		if (turretAim.hasDot){
			dot = turretAim.dotDuration;
		}
		else {dot = 0;}
	
		if (turretAim.hasSlow){
			slow = turretAim.slowDegrade;
		}
		else {slow = 0;}
		
		// A tower with experience or above level 1 shows an upgrade cost; for example,
		// costFirstLvl 100, costMultiplier 1.5 and level 2 give 300.
		if (turretAim.xp > 0 || turretAim.level > 1) {
			price = turretAim.costFirstLvl * turretAim.costMultiplier * turretAim.level;
			priceType = "Upgrade";
		}
		else {
			price = turretAim.price;
			priceType = "Buy";
		}
		
		
		// These are cleared first so a tower with fewer loot types shows no leftovers; two types
		// give "A", ", B" and "", and the Modules line reads "A, B".
		loot[0] = string.Empty;
		loot[1] = string.Empty;
		loot[2] = string.Empty;
				
		if (turretAim.lootType.Length >= 1){
			
			loot[0] = turretAim.lootType[0].ToString();
			if (turretAim.lootType.Length >= 2){
				
				loot[1] = ", " + turretAim.lootType[1].ToString();
			
				if (turretAim.lootType.Length >= 3){
				
					loot[2] = ", " + turretAim.lootType[2].ToString();		
				}
			}
			
		}

		
		
		
		argsTop = new object[] {
			priceType,
			price,
			turretAim.CalcDPS(),
			loot[0],
			loot[1],
			loot[2]
		};
		
		// Fractions are scaled by 100 for the percent fields; for example, a critChance of 0.25
		// shows as 25%.
		argsBottom = new object[] {
			turretAim.minDamage,
			turretAim.maxDamage,
			turretAim.minFireSpeed,
			turretAim.maxFireSpeed,
			turretAim.maxRange,
			turretAim.currentAmmo,
			turretAim.maxAmmo,
			turretAim.minReloadTime,
			turretAim.maxReloadTime,
			turretAim.critChance*100,
			turretAim.critMultiplier,
			splash,
			slow*100,
			dot,
			turretAim.xpMultiplier*100
		};
	}
	
	
	
	/// <summary>
	/// Keeps at least 32 pixels of the window on screen; for a 400-wide window, x stays between
	/// -368 and Screen.width-32.
	/// </summary>
	Rect  ClampToScreen (Rect r ){
		r.x = Mathf.Clamp(r.x, -r.width+32, Screen.width-32);
		r.y = Mathf.Clamp(r.y, -r.height+32, Screen.height-32);
		return r;
	}
	
	void DoMyWindow (int windowID) {
		GUILayout.BeginVertical();
		GUILayout.Space(25);
		GUILayout.Label("         "+turretAim.towerType.ToString()+"\n         Level."+turretAim.level);
		GUILayout.Space(25);

		// The button draws with the skin style named after the tower type, and clicking it toggles
		// the details section.
		if (GUI.Button(new Rect(32,16,128,128),string.Empty, turretAim.towerType.ToString())){
			details = !details;
		}
		
		GUILayout.TextArea(string.Format(displayTop, argsTop));

		
		if (details){
		
			// Negative spaces pull the scroll view and its label closer to the neighbouring
			// elements.
			GUILayout.Space(-20);	
			scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, false);
			GUILayout.Space(-5);
			GUILayout.Label( string.Format(displayBottom, argsBottom), "ScrollText");
			
			GUILayout.Space(-15);	
			GUILayout.EndScrollView();
		}
		
		
		else {
			GUI.Label(new Rect(70,440,256,64), string.Empty, "Deco1");
		}

		GUILayout.EndVertical();
		// Make the windows dragable
		GUI.DragWindow(new Rect(0,0,10000,10000));  
	}  
	
	
	void OnGUI (){
		GUI.skin = mySkin;
		windowRect = ClampToScreen(GUI.Window (0, windowRect, DoMyWindow, string.Empty));
		
		GUI.BeginGroup(new Rect (0,0,100,100));
		GUI.EndGroup();
		
	}
}
