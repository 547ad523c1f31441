/*
 * Handles player input for picking towers, enemies, loot and a vehicle destination, and routes
 * menu buttons to the selected tower's TurretAim. While a sell or module install is awaiting an
 * answer, Update pauses all other input and polls the answer from two child objects handed to the
 * confirm box. Otherwise it processes button presses, the first touch and, once a real mouse click
 * has been seen, the mouse, and Tab cycles through the children of the Towers object. Selecting a
 * tower stores it and passes it to the tower menu, target, info and info-menu scripts, and the
 * buttons then act on that tower.
 */
using UnityEngine;

public class SelectTower : MonoBehaviour {

	public float targetingPrice;
	/// <summary>
	/// Fraction of the tower's current value credited on sale, floored to whole credits.
	/// </summary>
	public float sellRatio = 0.8f;
	/// <summary>
	/// Repair cost is the damage taken times this ratio, floored.
	/// </summary>
	public float repairRatio = 0.2f;
	/// <summary>
	/// Minimum seconds between hand repairs, compared against currentRepairTimer.
	/// </summary>
	public float repairTimer = 1f;
	public bool onGround = true;
	/// <summary>
	/// Height given to vehicle destination marks when onGround is set.
	/// </summary>
	public float groundLevel = 1.1f;
	public Transform coinPrefab;
	public Transform coinBigPrefab;
	public SpawnEnemies spawnEnemies;
	public AudioSource errorSound;
	public InfoTowerMenu infoTowerMenu;	

	private Transform currentTower;		// The currently selected tower.
	private TurretAim turretAim;		// Access to the turretAim script.
	private Transform currentEnemy;		// The currently selected enemy.
	private EnemyHealth enemyHealth;	// Access to the enemy's health script.
	private UpgradeTower upgradeTower;	// Access to the upgradeTower script.
	private MenuTower menuTower;		// Access to the menuTower script.
	private TargetTower targetTower;	// Access to the targetTower script.
	private TowerInfo towerInfo;
	private Bank bank;					// Access to the bank script.
	private Transform reset;			// Transform used to reset input selection.
	private float currentRepairTimer;	// Current timer.
	private SimpleActivatorMenu camSettings;
	private HideLog hideLog;
	private Transform coin;
	private Transform goToLocation;
	private Ray ray;					// The ray used to find the object under the mouse click.
	private RaycastHit hit;				// Information about the ray.
	private bool hitRay;				// Whether the ray hit something.
	private bool mouseDetected;
	private ConfirmBox confirmBox;
	private GameObject receiverReady;
	private GameObject receiverAnswer;
	private bool waitConfirmSell;
	private bool waitConfirmInstall;
	private float currentConfirmTimer;
	/// <summary>
	/// Seconds between polls of the confirm box receivers while an answer is pending.
	/// </summary>
	private float maxConfirmTimer = 0.1f;
	private Vector3 tempPos;
	private bool vehicleSelected;
	private InfoLootMenu infoLootMenu;
	private StoredLootMenu storedLootMenu;
	private LootType lootType;

	/// <summary>
	/// Index into the children of towers for Tab cycling; it starts at -1 so the first Tab selects
	/// child 0.
	/// </summary>
	private int nextTower = -1;

	private Transform towers;

	public void SetWaves (SpawnEnemies wave) {
		spawnEnemies = wave;
	}

	/// <summary>
	/// Looks up scene objects by name, so those objects must exist when this runs. Both receivers
	/// start inactive because an active receiverReady is read as an answer having arrived.
	/// </summary>
	void Start() {
		menuTower = GameObject.Find("Menu Tower").transform.GetComponent<MenuTower>();
		bank = GameObject.Find("Bank").transform.GetComponent<Bank>();
		camSettings = GameObject.Find("Camera Switcher (Mobile)").transform.GetComponent<SimpleActivatorMenu>();
		hideLog = GameObject.Find("Hide Log").transform.GetComponent<HideLog>();
		goToLocation = GameObject.Find("Go To Location").transform;
		confirmBox = GameObject.Find("Confirm Box").GetComponent<ConfirmBox>();
		receiverReady = transform.Find("Receiver Ready").gameObject; 
		receiverAnswer = transform.Find("Receiver Answer").gameObject;
		receiverReady.SetActive (false);
		receiverAnswer.SetActive (false);
		towers = GameObject.Find ("Towers").transform;
		targetTower = GameObject.Find ("Target Tower").GetComponent<TargetTower>();
		towerInfo = GameObject.Find ("Tower Info").GetComponent<TowerInfo>();
		
		// Only looked up when it was not assigned in the Inspector.
		if (!infoTowerMenu) {
			infoTowerMenu = GameObject.Find ("Info Tower Menu").GetComponent<InfoTowerMenu>();
		}
	}

	void Update() {
		if (waitConfirmSell) {
			CheckConfirmSell();
		} else if (waitConfirmInstall) {
			CheckConfirmInstall();
		} else {
			if (CheckButtons()) {
				audio.Play ();
			}
			CheckTouch();
			// Mouse raycasts only start after the first real mouse click, not a tap's simulated one,
			// so touch-only devices never run the mouse path.
			if (mouseDetected) {
				CheckMouse();
			} else if (Input.GetMouseButtonDown(0) && Input.touchCount == 0) {
				mouseDetected = true;
			}

			if (Input.GetKeyDown (KeyCode.Tab)) {
				SelectNextTower();
			}
		}
		// Counts every frame, even while a confirmation is pending, so the repair cooldown keeps
		// running.
		currentRepairTimer += Time.deltaTime;
	}

	/// <summary>
	/// Accepts at most one button per frame, checked in this order; true tells the caller to play
	/// the click sound. Every button except Exit uses turretAim, which is only set once a tower has
	/// been selected.
	/// </summary>
	bool CheckButtons() {
		if (CrossPlatformInput.GetButtonDown ("Exit")) {
			MenuExit();
			return true;
		}
		if (CrossPlatformInput.GetButtonDown ("Sell")) {
			MenuSell();
			return true;
		}
		if (CrossPlatformInput.GetButtonDown ("Repair")) {
			MenuRepair();
			return true;
		}
		// Zoom only gets the click sound here; SimpleActivatorMenu switches cameras on the same
		// button.
		if (CrossPlatformInput.GetButtonDown ("Zoom")) {
			return true;
		}
		if (CrossPlatformInput.GetButtonDown ("Module")) {
			MenuModule();
			return true;
		}
		
		// Without a pending level-up the error sound plays and checking continues, so Upgrade
		// alone returns false.
		if (CrossPlatformInput.GetButtonDown ("Upgrade")) {
			if (turretAim.levelupWarning) {
				MenuUpgrade();
				return true;
			} else {
				errorSound.Play();
			}
		}
		if (CrossPlatformInput.GetButtonDown ("Target")) {
			MenuTarget();
			return true;
		}
		
		// Each upgrade and targeting choice applies to the selected tower and then closes the
		// menu.
		if (CrossPlatformInput.GetButtonDown ("Damage")) {
			turretAim.Upgrade("Damage");
			MenuExit();
			return true;
		}
		if (CrossPlatformInput.GetButtonDown ("Speed")) {
			turretAim.Upgrade("Speed");
			MenuExit();
			return true;
		}
		if (CrossPlatformInput.GetButtonDown ("Range")) {
			turretAim.Upgrade("Range");
			MenuExit();
			return true;
		}
		if (CrossPlatformInput.GetButtonDown ("Critical")) {
			turretAim.Upgrade("Critical"); 
			MenuExit();
			return true;
		}
		if (CrossPlatformInput.GetButtonDown ("Random")) {
			turretAim.Upgrade("Random");
			MenuExit();	
			return true;
		}
		
		if (CrossPlatformInput.GetButtonDown ("Closest")) {
			turretAim.Target("Closest");
			MenuExit();
			return true;			
		}
		if (CrossPlatformInput.GetButtonDown ("Fastest")) {
			turretAim.Target("Fastest");
			MenuExit();
			return true;			
		}
		if (CrossPlatformInput.GetButtonDown ("Slowest")) {
			turretAim.Target("Slowest");
			MenuExit();
			return true;			
		}
		if (CrossPlatformInput.GetButtonDown ("Strongest")) {
			turretAim.Target("Strongest");
			MenuExit();
			return true;			
		}		
		if (CrossPlatformInput.GetButtonDown ("Weakest")) {
			turretAim.Target("Weakest");
			MenuExit();
			return true;			
		}		
		if (CrossPlatformInput.GetButtonDown ("Longest")) {
			turretAim.Target("Longest");
			MenuExit();
			return true;			
		}		
		if (CrossPlatformInput.GetButtonDown ("Shortest")) {
			turretAim.Target("Shortest");
			MenuExit();
			return true;			
		}			
		return false;
	}
	
	void MenuExit() {
		menuTower.Reset(); // Hide menuTower if shown (does nothing if menuTower was not shown in the first place)
		Reset();
	}
	
	void MenuSell() {
		waitConfirmSell = true;
		// The shown price is floored like the credited amount (value 125, ratio 0.8 gives 100).
		confirmBox.Ask ("Sell " + turretAim.towerType + " lvl." + turretAim.level + " for " + Mathf.FloorToInt(turretAim.currentValue * sellRatio) + " ?", receiverReady, receiverAnswer);
	}

	/// <summary>
	/// Runs every frame while waitConfirmSell is set, but checks the receivers only every
	/// maxConfirmTimer seconds. An active receiverReady ends the wait, and the sale goes through
	/// only if receiverAnswer is also active and a tower is still selected; for example, value 99
	/// at ratio 0.8 credits 79. Both receivers are switched off afterwards so the next question
	/// starts unanswered.
	/// </summary>
	void CheckConfirmSell() {
		currentConfirmTimer += Time.deltaTime;

		if (currentConfirmTimer > maxConfirmTimer) {
			currentConfirmTimer = 0f;
			if (receiverReady.activeSelf) {
				Debug.Log ("receiverReady: " + receiverReady.activeSelf + ". receiverAnswer: " + receiverAnswer.activeSelf);
				waitConfirmSell = false;
				if (receiverAnswer.activeSelf && currentTower) {
					bank.credits += Mathf.FloorToInt (turretAim.currentValue * sellRatio);
					turretAim.DestroyTower();
					MenuExit();
				}
				receiverReady.SetActive (false);
				receiverAnswer.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// Polls the same way as CheckConfirmSell. On a yes, the module is taken from the bank first
	/// and given back if the tower refuses it, so a refused install loses nothing; the menu closes
	/// whatever the outcome.
	/// </summary>
	void CheckConfirmInstall() {
		currentConfirmTimer += Time.deltaTime;

		if (currentConfirmTimer > maxConfirmTimer) {
			currentConfirmTimer = 0f;
			if (receiverReady.activeSelf) {
				Debug.Log ("receiverReady: " + receiverReady.activeSelf + ". receiverAnswer: " + receiverAnswer.activeSelf);
				waitConfirmInstall = false;
				if (receiverAnswer.activeSelf && currentTower) {
					if (bank.RemoveLoot (lootType)) {
						if (!turretAim.AddLoot (lootType)) {
							bank.AddLoot (lootType);
						}
					}
					MenuExit();
				}
				receiverReady.SetActive (false);
				receiverAnswer.SetActive (false);
			}
		}
	}
	

	void MenuRepair() {
		// Credits must exceed the cost, not just equal it: damage 57 at ratio 0.2 costs 11, so 12
		// credits are needed. A failed check plays the error sound.
		if ( currentRepairTimer >= repairTimer && turretAim.damageTaken > 0f && bank.credits > Mathf.FloorToInt(turretAim.damageTaken * repairRatio)) {
			bank.credits -= Mathf.FloorToInt( turretAim.damageTaken * repairRatio);
			currentRepairTimer = 0;
			turretAim.Repair(true); // true = hand repair
			MenuExit();
		} else {
			errorSound.Play();
		}
	}
	
	void MenuZoom() {
	
	}

	void MenuModule() {
		// Opens the loot menus only if the tower has a free module slot and the bank holds loot.
		// The menus are found once and cached; InstallModule uses them, so it must come after this
		// has run.
		if (turretAim.lootType.Length < turretAim.maxLoot && bank.loot.Length > 0) {
			if (!infoLootMenu) {
				infoLootMenu = GameObject.Find ("Info Loot Menu").GetComponent<InfoLootMenu>();
			}
			infoLootMenu.ShowGui (true);
			if (!storedLootMenu) {
				storedLootMenu = GameObject.Find ("Stored Loot Menu").GetComponent<StoredLootMenu>();
			}
			storedLootMenu.ShowGui (true);
			infoLootMenu.SetTowerType( turretAim );
		} else {
			errorSound.Play();
		}
	}
	
	void MenuUpgrade() {
		menuTower.ToggleUpgrade();
	}
	
	void MenuTarget() {
		menuTower.ToggleTarget();
	}
	
	/// <summary>
	/// Uses only the first touch, with a raycast of up to 100 units. A new touch dispatches on the
	/// hit collider's tag, while a moving touch only collects loot, so loot can be swept up by
	/// dragging a finger over it.
	/// </summary>
	void CheckTouch() {
		Touch[] touches = Input.touches;
		if (Input.touchCount > 0) {
			ray = Camera.main.ScreenPointToRay(touches[0].position);
			hitRay = Physics.Raycast(ray, out hit, 100);
			if (hitRay && touches[0].phase == TouchPhase.Began) {
				switch (hit.collider.tag) {
				case "Tower":
					ShowMenu(hit.transform);
					Debug.Log ("Tower pressed");
					break;
				case "Enemy":
					MarkEnemy (hit.transform);
					break;
				case "Loot":
					GetLoot (hit.transform);
					break;
				// Tapping a vehicle toggles its selection; while it is selected, a tap on anything
				// with another tag places its destination mark.
				case "Vehicle":
					vehicleSelected = !vehicleSelected;
					break;
				default:
					if (vehicleSelected) {
						SetGoToMark(hit.point);
					}
					break;
				}
			} else if (hitRay && touches[0].phase == TouchPhase.Moved) {
				switch (hit.collider.tag) {
				case "Loot":
					GetLoot (hit.transform);
					break;
				default:
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Loot under the cursor is collected by hovering alone; every other tag needs a left-button
	/// press this frame.
	/// </summary>
	void CheckMouse() {
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		hitRay = Physics.Raycast(ray, out hit, 100);
		if (hitRay) {
			if (hit.collider.tag == "Loot") {
				GetLoot (hit.transform);
			} else if (Input.GetMouseButtonDown(0)) {
				switch (hit.collider.tag) {
				case "Tower":
					ShowMenu(hit.transform);
					break;		
				case "Enemy":
					MarkEnemy (hit.transform);
					break;
				case "Vehicle":
					vehicleSelected = !vehicleSelected;
					break;
				default:
					if (vehicleSelected) {
						SetGoToMark(hit.point);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Wraps past the last child: with 3 towers and nextTower at 2, it becomes 3 and resets to 0.
	/// </summary>
	void SelectNextTower() {
		if (towers.childCount > 0) {
			nextTower ++;
			if (nextTower > towers.childCount - 1) {
				nextTower = 0;
			}
			ShowMenu (towers.GetChild(nextTower));
		}
	}
	/// <summary>
	/// Deselects the previous tower before selecting the new one, so only one shows as selected.
	/// Passing null leaves the previous tower deselected but still stored.
	/// </summary>
	void ShowMenu(Transform newTower) {
		if (turretAim != null) {
			turretAim.Selected(false);
		}
		if (newTower != null) {
			currentTower = newTower;
			turretAim = currentTower.GetComponent<TurretAim>();
			turretAim.Selected(true);
			menuTower.SetTower( currentTower );
			targetTower.SetTower( currentTower );
			towerInfo.SetTower( currentTower );
			infoTowerMenu.currentTower = currentTower;
			// Vehicle selection follows the tower, so after picking a vehicle-mounted tower the
			// next ground click sets a destination.
			vehicleSelected = turretAim.AttachedToVehicle();
		} else {

		}
	}
	
	/// <summary>
	/// Keeps one enemy selected at a time in the same way as towers.
	/// </summary>
	void MarkEnemy(Transform newEnemy) {
		if (enemyHealth != null) {
			enemyHealth.Selected(false);
		}
		if (newEnemy != null) {
			currentEnemy = newEnemy;
			enemyHealth = currentEnemy.GetComponent<EnemyHealth>();
			enemyHealth.Selected(true);
		} 
	}

	/// <summary>
	/// Loot is told apart by the first five characters of its name, so names must have at least
	/// five characters or Substring throws. "Grave" gives 1 credit and 1 bio with one small coin
	/// effect, and "Gold " gives 10 of each with three big coin effects, two of them shifted up to
	/// one unit back or left. Coin effects return to the Particles pool after 2 seconds, and loot
	/// with any other name is left in place.
	/// </summary>
	public void GetLoot(Transform newLoot) {
		Debug.Log ("Loot: " + newLoot.name.Substring(0,5));
		if (newLoot.name.Substring(0,5) == "Grave") {
			bank.credits += 1;
			bank.bio += 1;
			coin = PathologicalGames.PoolManager.Pools ["Particles"].Spawn(coinPrefab,newLoot.position,newLoot.rotation);
			if (coin) {
				PathologicalGames.PoolManager.Pools["Particles"].Despawn(coin, 2f);
			}
			GameObject.Destroy (newLoot.gameObject);
		} else if (newLoot.name.Substring(0,5) == "Gold ") {
			bank.credits += 10;
			bank.bio += 10;
			coin = PathologicalGames.PoolManager.Pools ["Particles"].Spawn(coinBigPrefab,newLoot.position,newLoot.rotation);
			if (coin) {
				PathologicalGames.PoolManager.Pools["Particles"].Despawn(coin, 2f);
			}
			coin = PathologicalGames.PoolManager.Pools ["Particles"].Spawn(coinBigPrefab,newLoot.position + Vector3.back * Random.value,newLoot.rotation);
			if (coin) {
				PathologicalGames.PoolManager.Pools["Particles"].Despawn(coin, 2f);
			}
			coin = PathologicalGames.PoolManager.Pools ["Particles"].Spawn(coinBigPrefab,newLoot.position + Vector3.left * Random.value,newLoot.rotation);
			if (coin) {
				PathologicalGames.PoolManager.Pools["Particles"].Despawn(coin, 2f);
			}
			GameObject.Destroy (newLoot.gameObject);
		}
	}

	/// <summary>
	/// Stores the chosen loot for CheckConfirmInstall and hides the loot menus while the question
	/// is open.
	/// </summary>
	public void InstallModule (LootType lootToInstall) {
		waitConfirmInstall = true;
		lootType = lootToInstall;
		confirmBox.Ask ("Install " + lootType + " on " + turretAim.towerType + " lvl." + turretAim.level + " ?", receiverReady, receiverAnswer);
		infoLootMenu.ShowGui (false);
		storedLootMenu.ShowGui (false);
	}

	/// <summary>
	/// Consumes the vehicle selection, so each selection places one mark.
	/// </summary>
	void SetGoToMark(Vector3 pos) {
		if (onGround) {
			pos.y = groundLevel;
		}
		goToLocation.position = pos;
		goToLocation.particleSystem.Play();
		vehicleSelected = false;
	}

	/// <summary>
	/// Clearing currentTower makes a sell or install answered afterwards do nothing. turretAim
	/// stays set, so buttons still reach the last tower.
	/// </summary>
	void Reset() {
		turretAim.Selected(false);
		currentTower = null;
		if (infoLootMenu) {
			infoLootMenu.ShowGui (false);
		}
		if (storedLootMenu) {
			storedLootMenu.ShowGui (false);
		}
	}
}
