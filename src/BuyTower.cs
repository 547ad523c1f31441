/*
 * Handles buying and placing towers. Build checks credits and spawns a pending tower at
 * spawnPoint; while it is locked on, the next mouse release or touch end raycasts the scene, snaps
 * the tower to the nearest free build spot within distanceBuildArea, and either places it,
 * charging the price and taking the spot, or destroys it. Build spots are revealed one at a time
 * over buildSpotsTime, and ImportPlace rebuilds towers from a saved type and position without
 * charging. Init is guarded so ImportPlace can run before Start.
 */
using UnityEngine;

public class BuyTower : MonoBehaviour
{
	public float altitude = -2f;
	
	public Transform spawnPoint;
	public Transform[] towerPrefab;
	public BuyTowerMenu buyTowerMenu;
	public float distanceBuildArea = 9;
	public float buildSpotsTime = 5;
	
	/// <summary>
	/// Each placed tower takes the current value, which then increments, so IDs count up from 1.
	/// </summary>
	public int towerID = 1;
	
	private Transform cantPlace;
	private Transform outOfSight;
	private Transform towers;
	private Transform currentTower;
	
	private string buttonOldText;
	private bool currentLockedOn = false;
	private bool canPlace = false;
	private int numberOfTowers = 0;
	private Bank bank;
	/// <summary>
	/// Nonzero only while a bought tower is pending; Build uses it to settle the previous one
	/// first.
	/// </summary>
	private float currentPrice = 0;
	
	private Transform buildZones;
	
	private Vector3 newpos;
	private GameObject rangeEffect;
	private bool showBuildSpots = true;
	private int currentBuildSpot = 0;
	private float buildSpotsTimeEach = 0;
	private float currentBuildSpotsTime = 0;
	
	private Transform buildingAudio;
	
	private Transform currentBuildArea;
	private BuildArea buildArea;
	private float distance;
	private float bestDistance = 1000000;
	private bool foundSpot = false;
	
	private Ray ray;
	private RaycastHit hit;
	private TurretAim turretAim;
	private bool usingTouch = false;
	private Touch[] myTouch;
	/// <summary>
	/// Set by Reset so the frame that started the purchase is not read as the placement input.
	/// </summary>
	private bool ignoreFirst = true;
	private bool initRun = false;
	private GameFlow gameFlow;
	private Transform vehicleZones;
	
	void Init ()
	{
		if (!initRun)
		{
			initRun = true;
			towers = GameObject.Find("Towers").transform;
			numberOfTowers = towerPrefab.Length;
			bank = GameObject.Find("Bank").GetComponent<Bank>();
			cantPlace = GameObject.Find("Cant Place").transform;
			outOfSight = GameObject.Find("Out Of Sight").transform;
			if (!buildZones)
			{
				buildZones = GameObject.Find("Build Zones").transform;
			}
			gameFlow = GameObject.Find("Game Flow").GetComponent<GameFlow>();
			// Example: buildSpotsTime 5 over 10 spots reveals one spot every 0.5 s.
			buildSpotsTimeEach = buildSpotsTime/buildZones.childCount;
			buildingAudio = transform.Find("Construct Sound").transform;
			if (!buyTowerMenu)
			{
				buyTowerMenu = GameObject.Find("Buy Tower Menu").GetComponent<BuyTowerMenu>();
			}
			vehicleZones = GameObject.Find("Vehicles").transform;
		}
	}
	
	void Start ()
	{
		Init();
	}
	
	public void Build (Transform t)
	{
		// A pending tower is placed or destroyed before a new one starts.
		if (currentPrice > 0)
		{
			HandleEnded();
		}
		Reset();
		turretAim = t.GetComponent<TurretAim>();
		if (!CreditCheck(turretAim.price))
		{
			Reset();
		}
		else
		{
			CreateTower(t);
		}
		// Mouse mode is chosen only when the left button was released this frame; otherwise touch
		// input is read.
		if (Input.GetMouseButtonUp(0))
		{
			usingTouch = false;
		}
		else
		{
			usingTouch = true;
		}
	}
	
	private void CreateTower (Transform towerPrefab)
	{
		newpos = new Vector3(spawnPoint.position.x, altitude, spawnPoint.position.z);
		currentTower = Instantiate(towerPrefab, newpos, spawnPoint.rotation) as Transform;
		currentTower.parent = towers;
		currentLockedOn = true;
		rangeEffect = currentTower.Find ("Range").gameObject;
		// The cant-place marker sits at twice altitude (−4 with the default −2) and 3 units left
		// of the tower.
		cantPlace.position = newpos + Vector3.up * altitude + Vector3.left * 3;
		rangeEffect.SetActive(false);
		canPlace = false;
	}
	
	private void PlaceTower (bool importing, bool ignoreBuildArea) 
	{
		turretAim = currentTower.GetComponent<TurretAim>();
		turretAim.SwitchEnable(importing);
		turretAim.towerID = towerID;
		towerID++;
		
		// Only a taken spot becomes unavailable, and it is linked to the turret.
		if (!ignoreBuildArea) 
		{
			buildArea = currentBuildArea.GetComponent<BuildArea>();
			buildArea.available = false;
			turretAim.SetBuildArea(buildArea);
		}
		
		// Imported towers cost nothing; only a bought tower plays the sound, is charged and gets
		// the current zone from GameFlow.
		if (!importing)
		{
			buildingAudio.audio.Play();
			bank.credits -= currentPrice;
			turretAim.zone = gameFlow.GetZone();
			Debug.Log (turretAim.towerType.ToString() + " placed in zone number " + turretAim.zone);
		}
	}
	
	private bool CreditCheck (float p)
	{
		if (p <= bank.credits)
		{
			currentPrice = p;
			return true;
		}
		return false;
	}
	
	private bool PlacementCheck (Vector3 pos)
	{
		bestDistance = 1000000;
		foundSpot = false;
		// Only available spots closer than distanceBuildArea count, nearest first; vehicle zones
		// are searched only when no fixed build zone qualified.
		foreach (Transform t in buildZones)
		{
			distance = Vector3.Distance(pos, t.position);
			if (distance < distanceBuildArea)
			{
				if (distance < bestDistance)
				{
					buildArea = t.GetComponent<BuildArea>();
					if (buildArea.available)
					{
						currentBuildArea = t;
						bestDistance = distance;
						foundSpot = true;
					}
				}
			}
		}
		if (!foundSpot)
		{
			foreach (Transform t in vehicleZones)
			{
				distance = Vector3.Distance(pos, t.position);
				if (distance < distanceBuildArea)
				{
					if (distance < bestDistance)
					{
						buildArea = t.GetComponent<BuildArea>();
						if (buildArea.available)
						{
							currentBuildArea = t;
							bestDistance = distance;
							foundSpot = true;
						}
					}
				}
			}
		}
		return foundSpot;
	}
	
	void Update ()
	{
		if (showBuildSpots)
		{
			SpawnBuildSpots();
		}
		if (currentLockedOn)
		{
			if (usingTouch)
			{
				HandleTouch();
			}
			else
			{
				HandleMouse();
			}
		}
	}
	
	private void HandleMouse ()
	{	
		if (!ignoreFirst)
		{
			if (Input.GetMouseButtonUp(0))
			{	
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			    if (Physics.Raycast(ray, out hit, 100))
			    {	
			        HandleMoved();
					HandleEnded();
				}
			}
		}
		ignoreFirst = false;
	}
	
	private void HandleTouch ()
	{
		if (!ignoreFirst)
		{
			myTouch = Input.touches;
			// Only the first touch is read.
			if (Input.touchCount > 0 && myTouch[0].phase == TouchPhase.Ended)
			{
				ray = Camera.main.ScreenPointToRay(myTouch[0].position);
				if (Physics.Raycast(ray, out hit, 100))
			    {	
			        HandleMoved();
					HandleEnded();
				}
			}
		}
		ignoreFirst = false;
	}
	
	private void HandleMoved ()
	{
		if (currentTower != null)
		{
			newpos = new Vector3(hit.point.x, altitude, hit.point.z);
			
			canPlace = PlacementCheck(newpos);
			
			// A valid spot snaps the tower onto it and hides the marker; otherwise the tower
			// follows the hit point with the marker beside it.
			if (canPlace)
			{
				currentTower.position = currentBuildArea.position;
				cantPlace.position = outOfSight.position;
				rangeEffect.SetActive(true);
			}
			else
			{
				currentTower.position = newpos;
				cantPlace.position = newpos + Vector3.up * altitude + Vector3.left * 3;
				rangeEffect.SetActive(false);
			}
		}
	}
	
	private void HandleEnded ()
	{
		if (canPlace)
		{
			PlaceTower(false, false);
		}
		else 
		{
			Destroy(currentTower.gameObject);
		}
		Reset();
		
		if (buyTowerMenu)
		{
			// The menu gets its previous selection back through TowerPressed after selected is
			// cleared.
			int reSelect = buyTowerMenu.selected;
			buyTowerMenu.selected = -1;
			buyTowerMenu.TowerPressed(reSelect);
		}
	}
	
	public void SetBuildZone (Transform b)
	{
		buildZones = b;
		// Stops input handling for any pending tower and restarts the reveal from the first spot
		// of the new set.
		currentLockedOn = false;
		showBuildSpots = true;
		currentBuildSpot = 0;
		currentBuildSpotsTime = 0;
	}
	
	public void HideBuildZone ()
	{
		showBuildSpots = false;
		// Spots keep their towers, which stay from mission to mission; a spot is freed when its
		// tower goes (TurretAim.DestroyTower).
		foreach (Transform t in buildZones)
		{
			t.gameObject.SetActive(false);
		}
	}
	
	private void SpawnBuildSpots ()
	{
		if (currentBuildSpot >= buildZones.childCount)
		{
			showBuildSpots = false;
		}	
		else
		{
			// Each spot waits buildSpotsTimeEach; the reveal stops once every child has been
			// shown.
			if (currentBuildSpotsTime < buildSpotsTimeEach)
			{
				currentBuildSpotsTime += Time.deltaTime;
			}
			else
			{
				buildZones.GetChild(currentBuildSpot).gameObject.SetActive(true);
				currentBuildSpotsTime = 0;
				currentBuildSpot++;
			}
		}
	}
	
	public void Discard ()
	{
		// Nothing is refunded because credits are only taken in PlaceTower.
		if (currentTower != null)
		{
			Destroy(currentTower.gameObject);
		}
		Reset();
	}
	
	public void Reset ()
	{
		currentTower = null;
		currentPrice = 0;
		turretAim = null;
		currentBuildArea = null;
		currentLockedOn = false;
		ignoreFirst = true;
		// Needs Init to have run, since the markers are found there.
		cantPlace.position = outOfSight.position;
	}
	
	public Transform ImportPlace (TowerType tt, Vector3 pos, bool ignoreBuildArea)
	{
		Init();
		int prefabIndex = 0;
		// The last prefab whose type matches wins; with no match the first prefab is used.
		for (int i = 0; i < numberOfTowers; i++)
		{
			turretAim = towerPrefab[i].GetComponent<TurretAim>();
			if (tt == turretAim.towerType)
			{
				prefabIndex = i;
			}
		}
		CreateTower(towerPrefab[prefabIndex]);
		Transform returnTower = currentTower;
		// The imported tower keeps the exact saved position rather than snapping to a spot.
		currentTower.position = pos;
		// With ignoreBuildArea false, placement still goes ahead after a failed check, without a
		// build spot.
		if (!PlacementCheck(pos) && !ignoreBuildArea)
		{
			Debug.Log ("Error: Cant place " + currentTower.name + " at pos(" + pos.ToString() + ")");
		}
		// foundSpot from the check above decides whether a build spot is taken.
		PlaceTower(true, ignoreBuildArea || !foundSpot);
		// Imported turrets start fully loaded and not reloading.
		turretAim.currentAmmo = turretAim.maxAmmo;
		turretAim.reload = false;
		Reset();
		return returnTower;
	}
}
