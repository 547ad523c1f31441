/*
 * Draws a draggable build window with a grid of tower buttons through which the player starts
 * building an unlocked tower or pays bio to unlock one. Unlock asks the shared ConfirmBox, whose
 * answer returns through two child objects that DoMyWindow polls via CheckConfirmUnlock while
 * waitConfirmUnlock is set. Tower clicks are ignored until Reset clears that flag.
 */
using UnityEngine;

public class BuyTowerMenu : MonoBehaviour
{
	public GUISkin mySkin;
	public Transform[] towerPrefabs;
	public bool[] unlocked;
	public bool[] unlockable;
	public bool[] selectable;
	public AudioSource errorSound;
	public int selected = -1;
	
	private string[] towerNames;
	private InfoTowerMenu infoTowerMenu;
	private BuyTower buyTower;
	private int row;
	private int column;
	private ConfirmBox confirmBox;
	private GameObject receiverReady;
	private GameObject receiverAnswer;
	private bool waitConfirmUnlock;
	private float currentConfirmTimer;
	private	float maxConfirmTimer = 0.1f;
	private Rect windowRect = new Rect(Screen.width - 400, Screen.height - 550, 400, 550);	
	private Bank bank;
	private GameFlow gameFlow;
	private int unlocking;
	private TurretAim[] turretAim;
	
	private void Start()
	{
		if (towerPrefabs.Length != unlocked.Length)
			Debug.LogError("unlocked must have same length as towerPrefabs");
			
		if (towerPrefabs.Length != unlockable.Length)
			Debug.LogError("unlockable must have same length as towerPrefabs");
						
		infoTowerMenu = GameObject.Find("Info Tower Menu").GetComponent<InfoTowerMenu>();
		
		buyTower = GameObject.Find("Buy Tower").GetComponent<BuyTower>();
		
		bank = GameObject.Find("Bank").GetComponent<Bank>();
		
		gameFlow = GameObject.Find("Game Flow").GetComponent<GameFlow>();
	
		// Each tower type's name doubles as the GUIStyle name for its button, so the skin must
		// contain a style with that name.
		towerNames = new string[towerPrefabs.Length];
		turretAim = new TurretAim[towerPrefabs.Length];
		
		for (int i = 0; i < towerPrefabs.Length; i++)
		{
			turretAim[i] = towerPrefabs[i].GetComponent<TurretAim>();
			towerNames[i] = turretAim[i].towerType.ToString();
		}
		
		confirmBox = GameObject.Find("Confirm Box").GetComponent<ConfirmBox>();
		receiverReady = transform.Find("Receiver Ready").gameObject;
		receiverAnswer = transform.Find("Receiver Answer").gameObject;		
	}
	
	private void Unlock(int i)
	{
		waitConfirmUnlock = true;
		confirmBox.Ask("Unlock " + towerPrefabs[i].name + "\nfor " + UnlockPrice(turretAim[i].price) + " bio ?", receiverReady, receiverAnswer);	
		// The index is kept because the answer arrives on a later GUI pass, when DoMyWindow hands
		// it back to CheckConfirmUnlock.
		unlocking = i;
	}
	
	private void CheckConfirmUnlock(int i)
	{
		currentConfirmTimer += Time.deltaTime;
		
		if (currentConfirmTimer > maxConfirmTimer)
		{
			currentConfirmTimer = 0;
			// ConfirmBox deactivates receiverReady when asking and activates it once answered, and
			// receiverAnswer is then active only for Yes. Bio is checked only here, when the
			// answer arrives.
			if (receiverReady.activeSelf)
			{
				if (receiverAnswer.activeSelf)
				{
					if(bank.bio >= UnlockPrice(turretAim[i].price))
					{
						bank.bio -= UnlockPrice(turretAim[i].price);
						audio.Play();
						unlocked[i] = true;
						unlockable[i] = false;
		
					}
					else errorSound.Play();
				}					
				// Runs for Yes and No alike, hiding both receivers and re-enabling the tower
				// buttons.
				Reset();
			}
		}
	}
	
	private Rect ClampToScreen(Rect r)
	{
	    r.x = Mathf.Clamp(r.x, - r.width + 32, Screen.width - 32);
	    r.y = Mathf.Clamp(r.y, - r.height + 32, Screen.height - 32);
    	return r;
	}
	
	
	

	
	private void ShowTowerButtons(bool blocked)
	{
		column=0;
		row=0;
		// Five buttons stack per column before the next column starts, 92 pixels apart, so index 7
		// lands at column 1, row 2, giving x = 105 and y = 244.
		for (int i = 0; i < towerPrefabs.Length; i++)
		{
			if (GUI.Button(new Rect(13+92*column, 60+92*row, 96, 96), string.Empty, towerNames[i]))
			{
				if (blocked == false)
					TowerPressed(i);
			}
			
			if(!unlocked[i]) // not unlocked yet
			{
				GUI.Label(new Rect(13+92*column, 60+92*row, 96, 96), string.Empty, "Locked");	
				if(unlockable[i]) // unlockable with bio
					GUI.Label(new Rect(13+92*column+24, 60+92*row+40, 48, 48), string.Empty, "Unlockable");
			}
			
			if (selected == i)
				GUI.Label(new Rect(13+92*column, 60+92*row, 96, 96), string.Empty, "Selected");	
			
			row++;
			
			if (row>=5)
			{
				column++;	
				row = 0;
			}
		
		}
	}
	
	public void TowerPressed(int j)
	{
		infoTowerMenu.currentTower = towerPrefabs[j];

		buyTower.Discard();

		// Since && binds tighter than ||, an unlockable tower always enters this branch. An
		// unlocked one enters only if it is not already selected and credits cover its price, so
		// clicking the selected tower again deselects it.
		if (selected != j && bank.credits >= turretAim[j].price && unlocked[j] || unlockable[j])
		{
			selected = j;
			
			if (unlockable[j]) // not unlocked yet
				Unlock(j);									
			else // unlocked
				buyTower.Build(towerPrefabs[j]);
		}
		else 
		{
			selected = -1;
		}
		
		audio.Play();
				
	}

	
	private void DoMyWindow (int windowID)
	{
		GUILayout.BeginVertical();
		GUILayout.Label("Build Menu");
		
		// confirm unlocking
		if (waitConfirmUnlock)
			CheckConfirmUnlock(unlocking);
		
		ShowTowerButtons(waitConfirmUnlock);
		
		GUILayout.EndVertical();
		GUI.DragWindow(new Rect(0,0,10000,10000));	
		
	}
	
	private void OnGUI()
	{
		GUI.skin = mySkin;
		windowRect = ClampToScreen(GUI.Window(1, windowRect, DoMyWindow, string.Empty));
		GUI.BeginGroup(new Rect(0, 0, 100, 100));//required for Flash version

		GUI.EndGroup();		
	}
	
	private void Reset()
	{
		waitConfirmUnlock = false;
		receiverReady.SetActive(false);
		receiverAnswer.SetActive(false);
	}
	
	private float UnlockPrice(float price)
	{
		// The count starts at -1, so the result is (unlocked towers - 1) times half the tower
		// price: with 3 unlocked and a price of 100, 2 * 100 / 2 = 100.
		float unlockedTowers = -1;
		for (int i = 0; i < unlocked.Length; i++)
			if (unlocked[i])
				unlockedTowers++;
		
		return unlockedTowers*price/2;
	}
	
}
