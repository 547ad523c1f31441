/*
 * Runs a mission map and its buildings, keyed by location index. For each location it tracks
 * whether the mission is finished, what building stands there and when that building's
 * construction completes. Start finds the scene children and rebuilds saved buildings, then Update
 * turns taps or clicks into mission starts, zone unlocks or drag-and-drop building placement. Both
 * the mission prompt and the build prompt go through ConfirmBox, and the answer is read back by
 * polling two receiver objects before Reset clears the shared selection state. UpdateCapasity
 * recomputes the staff totals into Bank whenever a building finishes or is placed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MapControl : MonoBehaviour {
	/// <summary>
	/// Material put on a mission marker once its location is finished.
	/// </summary>
	public Material repeatableMission;
	public int totalMissions = 11;
	/// <summary>
	/// Location indices whose missions are bosses. Winning one unlocks the next zone, and each
	/// marker is shown only once Completed reports every earlier location finished.
	/// </summary>
	public int[] bossMissions = {4, 9};
	/// <summary>
	/// Parallel arrays indexed by location index, which is a location's numeric name minus one.
	/// Loops over locations.childCount read them, so the scene must not hold more locations than
	/// these arrays have entries.
	/// </summary>
	public bool[] finishedLocations = new bool[11];
	/// <summary>
	/// Zone of each location. Zone 0 markers start visible; higher zones appear through UnlockZone.
	/// </summary>
	public int[] zoneLocations = {0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 2};
	/// <summary>
	/// False only while a placed building is still under construction.
	/// </summary>
	public bool[] finishedBuildings = {true, true, true, true, true, true, true, true, true, true, true};
	public BuildingType[] buildingTypes = {BuildingType.Enemy, BuildingType.Enemy, BuildingType.Enemy, BuildingType.Enemy, BuildingType.Enemy, BuildingType.Enemy, BuildingType.Enemy, BuildingType.Enemy, BuildingType.Enemy, BuildingType.Enemy, BuildingType.Enemy};
	/// <summary>
	/// Time left on each build, refreshed by CheckBuildingProgress; TimeSpan.Zero means nothing is
	/// pending.
	/// </summary>
	public TimeSpan[] timeToFinish = {TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero};
	public DateTime[] timeFinished = new DateTime[11];
	/// <summary>
	/// Staff assigned to each location's building, taken from the bank's soldiers in PlaceBuilding.
	/// </summary>
	public int[] staffCount = new int[11];
	public int[] repeatedCount = new int[11];
	/// <summary>
	/// Cost set by the last CreditCheck. RemoveBuilding refunds this same amount, so it must stay
	/// unchanged between a purchase and its cancel.
	/// </summary>
	public float price;
	private int bioCapasity;
	private int metalCapasity;
	private int survivorCapasity;
	private int constructionCapasity;
	private int engineerCapasity;
	private int researcherCapasity;
	private int soldierCapasity;
	private int currentBio;
	private int currentMetal;
	public int currentSurvivors;
	public int currentEngineer;
	public int currentResearcher;
	public int currentSoldier;
	/// <summary>
	/// Location index chosen by the last PlacementCheck, or -1 if none. PlaceBuilding writes the
	/// per-location arrays at this index.
	/// </summary>
	public int foundSpot = -1;
	/// <summary>
	/// Construction staff plus the free one; it divides build time. Example: an Engineer building
	/// (16 hours) with currentConstruction 4 takes 4 hours.
	/// </summary>
	public int currentConstruction = 1;
	public int selectedLocation;
	private int n;
	private GameFlow gameFlow;
	private Bank bank;
	private bool currentLockedOn;
	private float distance;
	private float bestDistance = 1000000;
	/// <summary>
	/// Radius within which a dragged building snaps to a location. Half of it lifts the preview
	/// when the building is not snapped.
	/// </summary>
	private float distanceBuildArea = 1;
	/// <summary>
	/// Build progress is checked once per second and confirm answers every 0.1 seconds, not every
	/// frame.
	/// </summary>
	private float maxProgressTimer = 1;
	private float maxConfirmTimer = 0.1F;
	private Transform currentLocation;
	private Transform currentBuilding;
	private Transform buildingAudioA;
	private Transform buildingAudioB;
	private Transform locations;
	private Transform missions;
	private Vector3 newpos;
	private bool canPlace;
	private BuildingType currentBuildingType;
	private float currentBuildTime;
	private bool buildingInProgress;
	private float currentProgressTimer;
	private ConfirmBox confirmBox;
	private GameObject receiverReady;
	private GameObject receiverAnswer;
	private bool waitConfirmBuild;
	private bool waitConfirmMission;
	private float currentConfirmTimer;
	private DateTime finished;
	private TimeSpan duration;
	private bool ignoreFirst = true;
	private int currentMission;
	private bool isBoss;
	private Transform buildings;
	private Transform researchPrefab;
	private Transform constructionPrefab;
	private Transform engineerPrefab;
	private Transform soldierPrefab;

	private Ray ray;
	private RaycastHit hit;
	private bool hitRay;
	private bool mouseDetected;

	private Transform missionUnlocking;
	private bool unlockingIsActive;

	private static Dictionary<string,int> cd;
	
	/// <summary>
	/// Called when the mission at location l is won. Only Enemy locations change state, and only on
	/// their first win; any other type just counts the repeat.
	/// </summary>
	public void FinishedLocation(int l){
		repeatedCount [l]++;
		if (buildingTypes[l] == BuildingType.Enemy){
			isBoss = false;
			for (int i = 0; i < bossMissions.Length; i++){
				if (bossMissions [i] == l) {
					isBoss = true;
				}
			}
			// An ordinary location becomes free building ground: its Blank is shown and its type
			// becomes Unused.
			if(!isBoss){
				if(!finishedLocations[l]){
					missions.GetChild(l).transform.renderer.material = repeatableMission;
					locations.GetChild(l).Find("Blank").gameObject.SetActive(true);
					buildingTypes[l] = BuildingType.Unused;
					finishedLocations[l] = true;
					// Location 0 is not in bossMissions but still reports a boss victory on its
					// first win.
					if(l == 0){
						gameFlow.BossVictory();
					}
				}
			}else{
				// A boss location keeps its Enemy type but unlocks the zone after its own.
				if(!finishedLocations[l]){
					missions.GetChild(l).transform.renderer.material = repeatableMission;
					finishedLocations[l] = true;
					gameFlow.BossVictory();
					UnlockZone(zoneLocations[l]+1);
				}
			}
		}
		// Re-evaluates boss markers after every win. Example with {4, 9}: marker 4 appears once
		// locations 0 to 3 are finished. A finished boss whose check fails keeps its current
		// visibility.
		for (int i = 0; i < bossMissions.Length; i++) {
			if(Completed(bossMissions[i])){
				missions.GetChild(bossMissions[i]).gameObject.SetActive(true);
			}else if(!finishedLocations[bossMissions[i]]){
				missions.GetChild(bossMissions[i]).gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Returns true only when c lies between 2 and locations.childCount and every location below
	/// index c is finished.
	/// </summary>
	private bool Completed(int c){
		bool ret = true;
		if (c > locations.childCount || c < 2) {
			ret = false;
		}
		for (int i = 0; i < c; i++) {
			if(!finishedLocations[i]){
				ret = false;			
			}
		}
		return ret;
	}

	void Start () {
		gameFlow = GameObject.Find ("Game Flow").GetComponent<GameFlow>();
		bank = GameObject.Find ("Bank").GetComponent<Bank>();
		buildingAudioA = transform.Find ("Construct Sound Hammer").transform; 
		buildingAudioB = transform.Find ("Construct Sound Saw").transform; 
		confirmBox = GameObject.Find("Confirm Box").GetComponent<ConfirmBox>();
		receiverReady = transform.Find ("Receiver Ready").gameObject;
		receiverAnswer = transform.Find ("Receiver Answer").gameObject;
		receiverReady.SetActive (false);
		receiverAnswer.SetActive (false);
		locations = transform.Find ("Locations").transform;
		missions = transform.Find ("Missions").transform;
		buildings = transform.Find ("Buildings").transform;
		missionUnlocking = transform.Find ("Mission Unlocking").transform;
		researchPrefab = buildings.Find ("Research").transform;
		constructionPrefab = buildings.Find ("Construction").transform;
		engineerPrefab = buildings.Find ("Engineer").transform;
		soldierPrefab = buildings.Find ("Soldier").transform;
		// LoadBuilding instantiates only the prefab matching the stored type, so these four calls
		// place at most one building. An unfinished building restarts the progress timer.
		for (int i = 0; i < locations.childCount; i++) {
			if(finishedLocations[i] && buildingTypes[i] != BuildingType.Unused){
				LoadBuilding(i, BuildingType.Research, researchPrefab);
				LoadBuilding(i, BuildingType.Construction, constructionPrefab);
				LoadBuilding(i, BuildingType.Engineer, engineerPrefab);
				LoadBuilding(i, BuildingType.Soldier, soldierPrefab);
				if(!finishedBuildings[i]){
					buildingInProgress = true;
				}
			}
		}
		// The per-location arrays index both missions and locations, so the two child counts must
		// match.
		if (missions.childCount != locations.childCount) {
			Debug.LogError("Error: mission count dont match locations. check " + transform.name);
		}
		UpdateCapasity ();
		HideLocations ();

		// Sets the initial state of the unlocking button; Update keeps it in sync with bank.feats
		// after that.
		if (bank.feats > 0) {
			missionUnlocking.gameObject.SetActive(true);
		}else{
			missionUnlocking.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sets initial visibility. Zone hiding runs before the boss loops, so UnlockZone re-shows the
	/// zones after finished bosses instead of being undone.
	/// </summary>
	private void HideLocations (){
		for (int i = 0; i < locations.childCount; i++) {
			if (buildingTypes[i] != BuildingType.Unused) {
				locations.GetChild (i).Find ("Blank").gameObject.SetActive (false);
			}
		}
		for (int i = 0 ; i < missions.childCount ; i++){
			if (finishedLocations [i]) {
				missions.GetChild (i).transform.renderer.material = repeatableMission;
			}
		}
		for (int i = 0; i < missions.childCount; i++) {
			if (finishedLocations[i]) {
				missions.GetChild(i).transform.renderer.material = repeatableMission;
			}
			// Only zone 0 markers with index 9 or less stay visible at first.
			if(zoneLocations[i] > 0 || i > 9){
				missions.GetChild (i).gameObject.SetActive (false);
			}
		}
		for (int i = 0; i < bossMissions.Length; i++) {
			if(!finishedLocations[bossMissions[i]]){
				missions.GetChild (bossMissions[i]).gameObject.SetActive (false);
			} else{
				UnlockZone(zoneLocations[bossMissions[i]] + 1);
			}
		}
		for (int i = 0; i < bossMissions.Length; i++) {
			if(!finishedLocations[bossMissions[i]]){
				missions.GetChild (bossMissions[i]).gameObject.SetActive (false);
			}else{
				UnlockZone(zoneLocations[bossMissions[i]] + 1);
			}
		}
	}

	/// <summary>
	/// Shows every marker in the given zone; a zone with no locations changes nothing. Example:
	/// boss 9 is in zone 1, so it unlocks zone 2, which is location 10.
	/// </summary>
	private void UnlockZone(int zone){
		for (int i = 0; i < missions.childCount; i++) {
			if(zoneLocations[i] == zone){
				missions.GetChild(i).gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Halved and untagged like a placed building, so a tap no longer treats it as a draggable
	/// "Building".
	/// </summary>
	private void LoadBuilding(int i, BuildingType b, Transform p){
		if (buildingTypes [i] == b) {
			currentBuilding = Instantiate(p ,locations.GetChild(i).transform.position, locations.GetChild(i).transform.rotation) as Transform;
			currentBuilding.parent = locations.GetChild(i).transform;
			currentBuilding.localScale /= 2;
			currentBuilding.tag = "Untagged";
		}
	}
	
	void Update () {
		// currentLockedOn is true while a bought building is being dragged. Otherwise a pending
		// mission prompt is polled, or new presses are read.
		if (!currentLockedOn) {
			if(waitConfirmMission){
				CheckConfirmMission();
			}else{
				CheckTouch();
				// Mouse polling starts only after the first mouse click, not a tap's simulated one,
				// so touch-only devices never run the mouse path.
				if (mouseDetected) {
					CheckMouse();
				} else {
					if (Input.GetMouseButtonDown(0) && Input.touchCount == 0) {
						mouseDetected = true;
						CheckMouse();
					}
				}
			}
		} else{
			// After release, a pending build prompt is polled; before release, the building
			// follows the pointer.
			if(waitConfirmBuild){
				CheckConfirmBuild();
			}else{
				HoldingBuildingTouch();
				if(mouseDetected){
					HoldingBuildingMouse();
				}
			}
		}
		// Runs once a building was placed this session or an unfinished one was rebuilt from the save.
		if (buildingInProgress) {
			CheckBuildingProgress();
		}

		// unlockingIsActive keeps the button from being activated again on every frame while feats
		// stay above zero.
		if (bank.feats > 0) {
			if(!unlockingIsActive){
				missionUnlocking.gameObject.SetActive(true);
				unlockingIsActive = true;
			}
		}else{
			missionUnlocking.gameObject.SetActive(false);
			unlockingIsActive = false;
		}
	}
	
	/// <summary>
	/// Once per maxProgressTimer, each pending build is checked against wall-clock DateTime.Now
	/// rather than frame time. It either completes, so UpdateCapasity counts its staff, or has its
	/// remaining time refreshed.
	/// </summary>
	private void CheckBuildingProgress() {
		currentProgressTimer += Time.deltaTime;
		if (currentProgressTimer > maxProgressTimer) {
			currentProgressTimer = 0;
			for (int i = 0; i < locations.childCount; i++) {
				if(!finishedBuildings[i] && !timeToFinish[i].Equals(TimeSpan.Zero)){
					if(timeFinished[i] <= DateTime.Now){
						finishedBuildings[i] = true;
						timeToFinish[i] = TimeSpan.Zero;
						UpdateCapasity();
					}else{
						timeToFinish[i] = timeFinished[i].Subtract(DateTime.Now);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reads only the first touch and only in its Began phase; the ray reaches 100 units.
	/// </summary>
	private void CheckTouch() {
		Touch[] myTouches = Input.touches;
		if (Input.touchCount > 0) {
			ray = Camera.main.ScreenPointToRay(new Vector3(myTouches[0].position.x, myTouches[0].position.y, 0));
			hitRay = Physics.Raycast(ray, out hit, 100);
			
			if (hitRay && myTouches[0].phase == TouchPhase.Began) {
				HandleStarted();
			}
		}
	}

	private void CheckMouse(){
		if (Input.GetMouseButtonDown (0)) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			hitRay = Physics.Raycast (ray, out hit, 100);
			if (hitRay) {
				HandleStarted();
			}
		}
	}
	
	private void InitiateConfirmMission() {
		waitConfirmMission = true;
		// Mission markers carry a 1-based number as their name. Marker "3" gives currentMission 2
		// and the prompt "Start mission 3 ?".
		currentMission = Convert.ToInt32 (hit.transform.name) - 1;
		confirmBox.Ask ("Start mission " + (currentMission + 1) + " ?", receiverReady, receiverAnswer);	
	}
	
	/// <summary>
	/// This code reads receiverReady turning active as "answered" and receiverAnswer being active
	/// as "yes". Reset turns both off so the next prompt starts unanswered.
	/// </summary>
	private void CheckConfirmMission() {
		currentConfirmTimer += Time.deltaTime;
		if (currentConfirmTimer > maxConfirmTimer) {
			currentConfirmTimer = 0;
			if (receiverReady.activeSelf) {
				Debug.Log("receiverReady: " + receiverReady.activeSelf + ". receiverAnswer: " + receiverAnswer.activeSelf);
				if (receiverAnswer.activeSelf) {
					gameFlow.StartMission (currentMission);   
				} 
				Reset ();
			}
		}
	}

	private void InitiateUnlockMission(){
		gameFlow.UnlockSelection ();
	}

	private void InitiateEvent() {
		bank.credits += 10000;
		bank.bio += 10000;
	}
	
	/// <summary>
	/// Sets price and build time in hours, then deducts the price if the bank can pay. Example:
	/// Research costs 800 and takes 4 hours. On refusal credits stay unchanged, but price and
	/// currentBuildTime still hold the new values.
	/// </summary>
	private bool CreditCheck(BuildingType b) {
		switch (b)
		{
		case BuildingType.Construction:
			price = 200;
			currentBuildTime = 0.25F;
			break;
		case BuildingType.Engineer:
			price = 1600;
			currentBuildTime = 16;
			break;
		case BuildingType.Soldier:
			price = 400;
			currentBuildTime = 1;
			break;
		case BuildingType.Research:
			price = 800;
			currentBuildTime = 4;
			break;
		default:
			price = 1000000000000;
			currentBuildTime = 0.01f;
			Debug.Log ("Error MapControl.CreditCheck(BuildingType) no match:" + b);
			break;
		}
		if (price <= bank.credits) {
			bank.credits -= price;
			return true;
		} else {
			return false;
		}
	}
	
	private void HoldingBuildingTouch() {
		Touch[] myTouches = Input.touches;
		if (Input.touchCount > 0) {
			ray = Camera.main.ScreenPointToRay(new Vector3(myTouches[0].position.x, myTouches[0].position.y, 0));
			if (Physics.Raycast(ray, out hit, 100)) {
				switch (myTouches[0].phase){
				case TouchPhase.Moved:
					HandleMoved ();
					break;
				case TouchPhase.Ended:
					HandleEnded();
					break;
				}
			}
		}
	}

	/// <summary>
	/// The mouse preview follows the pointer on every frame, and a button release ends the drag.
	/// </summary>
	private void HoldingBuildingMouse() {
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray, out hit, 100)) {
			HandleMoved ();
		}
		if(Input.GetMouseButtonUp(0)){
			HandleEnded();
		}
	}
	
	/// <summary>
	/// Dispatches on the tag of the hit collider. Mission and location markers are acted on only
	/// when their names parse as integers.
	/// </summary>
	private void HandleStarted () {
		Debug.Log ("hit.collider.tag = " + hit.collider.tag);
		switch (hit.collider.tag) {
		case "Mission":
			if(int.TryParse(hit.transform.name, out n)){
				InitiateConfirmMission();
			}
			break;
		case "Building":
			// A tapped item's name, minus any "(Clone)", must parse as a BuildingType. When paid
			// for, a copy is spawned and dragged while the tapped item stays in place.
			currentBuildingType = (BuildingType)Enum.Parse(typeof(BuildingType), hit.transform.name.Replace("(Clone)", string.Empty));
			if (CreditCheck(currentBuildingType)) {
				currentLockedOn = true;  
				currentBuilding = Instantiate(hit.transform, hit.transform.position, locations.GetChild(0).transform.rotation) as Transform;
			}
			break;
		case "Location":
			if(int.TryParse(hit.transform.name, out n)){
				selectedLocation = Convert.ToInt32(hit.transform.name) - 1;
			}
			break;
		case "Unlocking":
				InitiateUnlockMission();
			break;
		case "Event":
			InitiateEvent();
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Snaps the preview onto a free location in range; otherwise it follows the pointer at map
	/// height, raised by half the build radius.
	/// </summary>
	private void HandleMoved() {
		// Construction of buildings
		if (currentBuilding != null) {
			newpos = new Vector3(hit.point.x, transform.position.y, hit.point.z);
			canPlace = PlacementCheck(newpos) > -1;
			if (canPlace) {
				currentBuilding.position = currentLocation.position;
			} else {
				currentBuilding.position = newpos + Vector3.up * distanceBuildArea / 2;
			}
		}
	}
	
	/// <summary>
	/// Dropping anywhere but a free spot destroys the copy and refunds price.
	/// </summary>
	private void HandleEnded () {
		if (canPlace) {
			InitiateConfirmBuild();
		} else {
			RemoveBuilding();
			Reset();
		}
	}
	
	/// <summary>
	/// Picks the nearest Unused location within distanceBuildArea, or returns -1. Example: 0.4 from
	/// a taken "2" and 0.7 from a free "5" returns 4 and sets currentLocation to "5".
	/// </summary>
	private int PlacementCheck (Vector3 pos) {
		bestDistance = 1000000;
		foundSpot = -1;
		// parent of locationsBuildings - must be in distance
		foreach (Transform locationsBuilding in locations.transform) {
			distance = Vector3.Distance (pos, locationsBuilding.position);
			if (distance < distanceBuildArea) {
				if (distance < bestDistance) {
					if (int.TryParse(locationsBuilding.name, out n)) {
						n = Convert.ToInt32(locationsBuilding.name) - 1;
					}else{
						Debug.Log ("Error: MapControl.locationsBuilding.name is not an int: " + currentLocation.name);
					}
						// Only a free location becomes the spot, so a nearer taken one is passed over.
						if(buildingTypes[n] == BuildingType.Unused){
							foundSpot = n;
							currentLocation = locationsBuilding;
							bestDistance = distance;
					}
				}
			}
		}
		// bestDistance keeps its start value only if no free location updated it.
		if (bestDistance == 1000000) {
			return -1;
		}else{
			return foundSpot;
		}
	}
	
	private void InitiateConfirmBuild(){
		waitConfirmBuild = true;
		// Build hours are divided by construction staff. Example: Research's 4 hours with
		// currentConstruction 2 shows "02:00:00".
		finished = DateTime.Now.AddHours(currentBuildTime / currentConstruction);
		duration = finished.Subtract(DateTime.Now);
		confirmBox.Ask("Buildtime: " + String.Format("{0:D2}:{1:D2}:{2:D2}", duration.Hours, duration.Minutes, duration.Seconds) + "\nBuilding " + currentBuilding.name + " For " + price + " Metal ?\n" , receiverReady, receiverAnswer);
	}
	
	private void CheckConfirmBuild () {
		currentConfirmTimer += Time.deltaTime;
		if (currentConfirmTimer > maxConfirmTimer) {
			currentConfirmTimer = 0;
			if (receiverReady.activeSelf) {
				if (receiverAnswer.activeSelf) {
					PlaceBuilding ();   
				} else {
					RemoveBuilding ();   
				}
				Reset ();
			}
		}
	}
	
	/// <summary>
	/// Commits the dragged copy to foundSpot and currentLocation, so it must run before Reset
	/// clears them. Untagging stops it from being dragged again.
	/// </summary>
	private void PlaceBuilding () {
		currentBuilding.parent = currentLocation;
		currentBuilding.rotation = currentLocation.rotation;
		currentBuilding.localScale /= 2;
		currentBuilding.tag = "Untagged";
		buildingTypes [foundSpot] = currentBuildingType;
		finishedBuildings [foundSpot] = false;
		timeFinished [foundSpot] = finished;
		timeToFinish [foundSpot] = duration;
		staffCount [foundSpot] = 0;
		// One soldier, if the bank has any, becomes the building's staff.
		if (bank.soldiers > 0) {
			bank.soldiers--;
			staffCount [foundSpot]++;
		}
		buildingInProgress = true;
		UpdateCapasity ();
		locations.GetChild (foundSpot).Find ("Blank").gameObject.SetActive (false);
		buildingAudioA.audio.Play ();
		buildingAudioB.audio.Play ();
		gameFlow.AutoSave ();
	}
	
	private void RemoveBuilding () {
		Destroy (currentBuilding.gameObject);
		bank.credits += price;
	}
	
	/// <summary>
	/// Counts only finished locations whose buildings are complete; each adds 10 capacity of its
	/// kind plus its staff. Example: one Construction with 1 staff and 2 bank soldiers gives
	/// currentConstruction 2 and 4 survivors.
	/// </summary>
	public void UpdateCapasity() {
		constructionCapasity = 1; // Fist is free
		engineerCapasity = 0;
		researcherCapasity = 0;
		soldierCapasity = 0;

		currentConstruction = 1;
		currentEngineer = 0;
		currentResearcher = 0;
		currentSoldier = bank.soldiers;
		for (int i = 0; i < totalMissions; i++){
			if(finishedLocations[i] && finishedBuildings[i] && buildingTypes[i] != BuildingType.Unused){
				switch (buildingTypes[i]){
				case BuildingType.Construction:
					constructionCapasity += 10;
					currentConstruction += staffCount[i];
					break;
				case BuildingType.Engineer:
					engineerCapasity += 10;
					currentEngineer += staffCount[i];
					break;
				case BuildingType.Soldier:
					soldierCapasity += 10;
					break;
				case BuildingType.Research:
					researcherCapasity += 10;
					currentResearcher += staffCount[i];
					break;
				default:
					break;
				}
				// PlaceBuilding took each building's staff from the bank's soldiers already, so
				// soldiers count only unassigned staff and stay as they are on every call.
			}
		}
		currentSurvivors = currentSoldier + currentConstruction + currentEngineer + currentResearcher;
		bank.soldiers = currentSoldier;
		bank.totalStaff = currentSurvivors;
	}

	/// <summary>
	/// Clears the drag and prompt state and turns both receivers off, so a new prompt does not read
	/// as answered.
	/// </summary>
	private void Reset () {
		currentBuilding = null;
		currentLocation = null;
		canPlace = false;
		currentLockedOn = false;
		waitConfirmBuild = false;
		waitConfirmMission = false;
		receiverReady.SetActive (false);
		receiverAnswer.SetActive (false);
	}
}
