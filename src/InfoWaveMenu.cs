/*
 * Shows a draggable GUI window describing the enemy in currentEnemy, using its EnemyHealth values.
 * The stats are rebuilt only when the assigned enemy changes, while the header reads
 * currentEnemy's name and amount fresh each frame.
 */
using UnityEngine;

public class InfoWaveMenu : MonoBehaviour {
	
	public GUISkin mySkin;

	
	public Transform currentEnemy;
	private Transform lastEnemy;
	private EnemyHealth enemyHealth;
	
	private Vector2 scrollPosition;
	private Rect windowRect = new Rect (150, Screen.height-240, 400, 550);
	public bool details= true;
	/// <summary>
	/// Shown in the window header next to the enemy name.
	/// </summary>
	public int amount;
	
	string eaterMinion;
	
	float totalHealth;
	float difficultyRating;
	string enemyClass;
	
	
	private string priceType;
	
	private int lastAmmo;
	
	private object[] argsTop;
	private object[] argsBottom;
	
	
	
	private string displayTop = "Health: {0:0}. Armour: {1:0}\nDifficulty: {2}";
	private string displayBottom = "Damage per sec: {0:0.0}\nSpeed: {1:0.0}\nEating spawns: {2}";
	
	
	
	
	
	void Start (){
	}
	
	void Update (){
		if (lastEnemy != currentEnemy){
			enemyHealth = currentEnemy.GetComponent<EnemyHealth>();
			UpdateEnemyStats();			
			lastEnemy = currentEnemy;
		}
		
	}
	
	void UpdateEnemyStats (){			
		if(enemyHealth.minionsPrefab){
			eaterMinion = enemyHealth.minionsPrefab.name;
		}
		else {
			eaterMinion = ("n/a");
		}
		
		totalHealth = enemyHealth.maxHealth + enemyHealth.maxArmour;
		// Combined health and armour, scaled by the rating, picks the class; for example, 500
		// health, 100 armour and a rating of 2 give 1200, which is over 1000, so the class is
		// Hard.
		difficultyRating = totalHealth * enemyHealth.difficutlyRating;
			
		// The thresholds are checked from the highest down, so each value lands in the first band
		// it exceeds; 10 or less is Trivial.
		if (difficultyRating > 100000){
			enemyClass = "Epic";
		}
		else if (difficultyRating > 10000){
			enemyClass = "Boss";
		}
		else if (difficultyRating > 1000){
			enemyClass = "Hard";		
		}
		else if (difficultyRating > 100){
			enemyClass = "Medium";		
		}
		else if (difficultyRating > 10){
			enemyClass = "Easy";			
		}
		else{enemyClass = "Trivial";}
	
		
		argsTop = new object[] {
			enemyHealth.maxHealth,
			enemyHealth.maxArmour,
			enemyClass,
		};
		
		argsBottom = new object[] {
			enemyHealth.maxHealth/20,
			enemyHealth.speed,
			eaterMinion,
		};
	}
	
	
	
	Rect  ClampToScreen (Rect r ){
		r.x = Mathf.Clamp(r.x, -r.width+32, Screen.width-32);
		r.y = Mathf.Clamp(r.y, -r.height+32, Screen.height-32);
		return r;
	}
	
	void DoMyWindow (int windowID) {
		GUILayout.BeginVertical();
		GUILayout.Space(25);
		GUILayout.Label("         "+currentEnemy.name+"\n         Amount: "+amount);
		GUILayout.Space(25);

		// The button uses the skin style named after the enemy object.
		if (GUI.Button(new Rect(32,16,128,128),string.Empty, currentEnemy.name)){
			details = !details;
		}
		

		GUILayout.TextArea(string.Format(displayTop, argsTop));

		
		if (details){
		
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
		// Window ID 5 differs from the tower menu's 0, because each GUI.Window needs its own ID.
		windowRect = ClampToScreen(GUI.Window (5, windowRect, DoMyWindow, string.Empty));
		
		GUI.BeginGroup(new Rect (0,0,100,100));
		GUI.EndGroup();
		
	}
}
