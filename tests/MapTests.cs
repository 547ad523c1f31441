/*
 * Drives Level1's map screen through scripted input and checks the results in the screen text,
 * Bank, GameFlow, MapControl and the saved ExportData. Each test loads the level and lets the map
 * settle, then clicks mission markers, drags buildings onto location points and answers the yes/no
 * prompts. Some tests set state directly with Send("Map", "FinishedLocation", n). That call takes
 * a zero-based location index, while the Missions and Locations children are named from 1. So
 * location 0 is MissionMarker(1) and Place(1), and its slot in the map's arrays is [0].
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	// The map settled in front of the camera: map place (x, z) is screen (700 + 10x, 395 + 10z).
	const string Marker1 = "300 285", Marker2 = "380 385", Location1 = "300 255", Location2 = "380 355", Location3 = "320 475";
	const string Construction = "500 135", Engineer = "600 135", Research = "800 135", Unlocking = "1060 615", EventSpot = "1080 155";

	static Bank Bank => Object("Bank").GetComponent<Bank>();
	static GameFlow Flow => Object("Game Flow").GetComponent<GameFlow>();
	static MapControl Map => Object("Map").GetComponent<MapControl>();
	static GameObject MissionMarker(int n) => Map.transform.Find("Missions/" + n).gameObject;
	static Transform Place(int n) => Map.transform.Find("Locations/" + n);
	/// <summary>
	/// A new ExportData component reads the save file back, as the menu tests show. Its fields
	/// therefore give what was last saved, not the live object's values.
	/// </summary>
	static ExportData Saved() => new GameObject("Read").AddComponent<ExportData>();

	// Level1 with the map settled in view.
	static void Load()
	{
		Engine.LoadScene("Level1");
		// The screen points above hold only once the map has settled, so every click comes after
		// this wait.
		Run("wait 8");
	}

	// Drags the building at the screen point onto another point and lets go.
	static string Drag(string building, string to)
	{
		// The trailing show returns the screen, which callers search for the Buildtime prompt.
		return Run("down " + building, "move " + to, "up " + to, "show");
	}

	// The map back in view after a mission, none of its enemies left: the next mission, a building on won ground and the Event answer.
	static void MapAnswersAgain()
	{
		// The map has to slide back in before its points can be clicked, and every enemy, live or
		// destroyed, must be gone first.
		Run("wait 8");
		Assert.Equal(0, Object("Enemies").transform.childCount + Object("Destroyed Enemies").transform.childCount);
		Assert.Contains("Start mission 2 ?", Run("click " + Marker2, "show"));
		Run("gui [N]o", "wait 0.2");
		// Location 1 was won by mission 1 in the only caller, so the drag gets a prompt. "No" then
		// leaves nothing built and the credits unchanged for the Event check.
		Assert.Contains("Buildtime", Drag(Construction, Location1));
		Run("gui [N]o", "wait 0.2");
		float credits = Bank.credits;
		Run("click " + EventSpot);
		// Each call expects a full 10000 more, so the Event pays again every time the map comes
		// back.
		Assert.Equal(credits + 10000, Bank.credits);
	}

	[Fact]
	public void ChoosingMissionOneShowsItsStartStoryThenItsWavesBeginAndTheMapComesBackAfterIt()
	{
		Load();
		Assert.Contains("Start mission 1 ?", Run("click " + Marker1, "show"));
		string story = Run("gui [Y]es", "wait 0.2", "show");
		// currentMission is zero-based, so 0 here is mission 1.
		Assert.Equal(0, Flow.currentMission);
		Assert.Contains("   Mission 1: start", story);
		Assert.Contains("Raiders are moving on location 1.", story);
		// The waves stay off while the start story is shown. Only the second button click below
		// ends the story and starts wave 0 alone.
		Assert.False(Flow.waves[0].gameObject.activeSelf);
		Assert.Contains("Build towers along their path and hold it.", Run("gui button", "show"));
		Run("gui button", "wait 0.1");
		Assert.False(Object("Story 1 Start").activeSelf);
		Assert.True(Flow.waves[0].gameObject.activeSelf);
		Assert.False(Flow.waves[1].gameObject.activeSelf);

		// Won through its waves: its end story clicked through brings the map back.
		Assert.Contains(" Mission 1: completed", Run("wait 90", "show"));
		Run("gui button", "gui button");
		MapAnswersAgain();
		// Lost: the map comes back the same way.
		Run("click " + Marker2, "gui [Y]es", "wait 0.2", "gui button", "gui button", "wait 0.1");
		Send("Game Flow", "LoseMission");
		Assert.EndsWith("Mission 2 lost!", Object("Log").GetComponent<Log>().text);
		MapAnswersAgain();
	}

	[Fact]
	public void MissionQuestionAnsweredNoStartsNothing()
	{
		Load();
		Assert.Contains("Start mission 2 ?", Run("click " + Marker2, "show"));
		Run("gui [N]o", "wait 0.2");
		Assert.False(Object("Story 2 Start").activeSelf);
		// After a No the map still answers a new click, so the declined question does not block
		// it.
		Assert.Contains("Start mission 1 ?", Run("click " + Marker1, "show"));
	}

	[Fact]
	public void BuildingDraggedOntoAWonLocationIsPaidStaffedSavedAndFinishedInTime()
	{
		Load();
		// The starting stock is 200 Metal, 100 Bio and 2 Soldiers.
		Assert.Contains("[Info Map] Metal: 200\nBio: 100\nSoldiers: 2", Run("show"));
		Send("Map", "FinishedLocation", 1);
		string ask = Drag(Construction, Location2);
		// The clock can tick between the drag and the show, so either 14:59 or 15:00 is accepted.
		Assert.Matches(@"Buildtime: 00:1(4:59|5:00)\nBuilding Construction\(Clone\) For 200 Metal \?", ask);
		// The 200 Metal leaves the Bank as soon as the prompt shows: 200 − 200 = 0. A No hands it
		// back, as the refusal test checks.
		Assert.Equal(0, Bank.credits);
		Run("gui [Y]es", "wait 0.2");

		Transform building = Place(2).Find("Construction(Clone)");
		Assert.InRange(Vector3.Distance(Place(2).position, building.position), 0, 0.2f);
		// The built copy is half scale, untagged, and hides the place's Blank marker.
		Assert.Equal(Vector3.one / 2, building.localScale);
		Assert.Equal("Untagged", building.gameObject.tag);
		Assert.False(Place(2).Find("Blank").gameObject.activeSelf);
		Assert.Equal(BuildingType.Construction, Map.buildingTypes[1]);
		Assert.Equal(1, Map.staffCount[1]);
		// Yes takes one soldier as staff: 2 − 1 = 1.
		Assert.Contains("[Info Map] Metal: 0\nBio: 100\nSoldiers: 1", Run("show"));
		Assert.True(Object("Construct Sound Saw").GetComponent<AudioSource>().isPlaying);
		ExportData saved = Saved();
		Assert.Equal(BuildingType.Construction, saved.buildingTypes[1]);
		// The save is checked on disk through Saved(), not on the live map.
		Assert.Equal(1, saved.soldiers);

		// Not done within the quarter hour; done once its finishing time has passed.
		Run("wait 1.1");
		Assert.False(Map.finishedBuildings[1]);
		Assert.InRange(Map.timeToFinish[1].TotalMinutes, 14, 15);
		// Moving the finishing time a second into the past stands in for waiting the quarter hour.
		// The wait after it lets the map notice that the time has passed.
		Map.timeFinished[1] = DateTime.Now.AddSeconds(-1);
		Run("wait 1.1");
		Assert.True(Map.finishedBuildings[1]);
		Assert.Equal(TimeSpan.Zero, Map.timeToFinish[1]);

		// Finished, its worker halves the next build's time; staff are taken from the soldiers once.
		Assert.Contains("Soldiers: 1", Run("show"));
		Bank.credits = 800;
		Send("Map", "FinishedLocation", 2);
		// By the comment above, 02:00:00 is half the Research build time. The clock tick again
		// allows one second less.
		Assert.Matches("Buildtime: (01:59:59|02:00:00)", Drag(Research, Location3));
		Run("gui [Y]es", "wait 0.2");
		Map.timeFinished[2] = DateTime.Now.AddSeconds(-1);
		Run("wait 1.1");
		Assert.Equal(1, Map.currentResearcher);
		Assert.Equal(2, Map.currentConstruction);
		// Research takes the last soldier, leaving 1 − 1 = 0.
		Assert.Contains("Soldiers: 0", Run("show"));
	}

	[Fact]
	public void ATouchThatPicksABuildingAndLiftsAtOnceAfterAPlacementCostsNothing()
	{
		Load();
		Send("Map", "FinishedLocation", 1);
		Bank.credits = 400;
		// The same pick, move and drop done with touches, with key y answering the prompt. The 400
		// credits leave 400 − 200 = 200.
		Run("touch Began " + Construction, "touch Moved " + Location2, "touch Ended " + Location2, "key y", "wait 0.2");
		Assert.NotNull(Place(2).Find("Construction(Clone)"));
		// A touch that begins and ends on the Construction point without moving opens no prompt
		// and takes no payment, so the credits stay at 200.
		Assert.DoesNotContain("Buildtime", Run("touch Began " + Construction, "touch Ended " + Construction, "wait 0.2", "show"));
		Assert.Equal(200, Bank.credits);
	}

	[Fact]
	public void UnfinishedBuildingRebuiltFromTheSaveFinishesOnceItsTimeHasPassed()
	{
		Load();
		Send("Map", "FinishedLocation", 0);
		Drag(Construction, Location1);
		// Mission 3 won, its side mission loads Level1 again.
		Run("gui [Y]es", "wait 0.2", "click 320 505", "gui [Y]es", "wait 0.2", "gui button", "gui button", "wait 0.1");
		Send("Game Flow", "FinishedMission");
		// Two clicks end the story, Yes accepts the side mission, and 0.8 seconds lets Level1
		// reload. Map and its arrays then belong to the new map built from the save.
		Run("wait 0.1", "gui button", "gui button", "wait 0.02", "gui [Y]es", "wait 0.8");
		Assert.False(Map.finishedBuildings[0]);
		Map.timeFinished[0] = DateTime.Now.AddSeconds(-1);
		Run("wait 1.1");
		Assert.True(Map.finishedBuildings[0]);
		Assert.Equal(TimeSpan.Zero, Map.timeToFinish[0]);
	}

	[Fact]
	public void BuildingRefusedDroppedAwayOrUnaffordableCostsNothing()
	{
		Load();
		Send("Map", "FinishedLocation", 1);
		// Engineer dropped on a won location gets no prompt, no copy and no charge.
		Drag(Engineer, Location2);
		Assert.Equal(200, Bank.credits);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Engineer(Clone)");
		Assert.DoesNotContain("Buildtime", Run("show"));

		// Location 1 is still held by the enemy.
		Drag(Construction, Location1);
		Assert.Equal(200, Bank.credits);
		Assert.DoesNotContain("Buildtime", Run("wait 0.1", "show"));
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Construction(Clone)");

		// The Construction is accepted on won ground, but the No below undoes it all: the credits,
		// the copy, the building type and the soldiers are back as before.
		Assert.Contains("Buildtime", Drag(Construction, Location2));
		Run("gui [N]o", "wait 0.2");
		Assert.Equal(200, Bank.credits);
		Assert.Null(Place(2).Find("Construction(Clone)"));
		Assert.Equal(BuildingType.Unused, Map.buildingTypes[1]);
		Assert.Equal(2, Bank.soldiers);
	}

	[Fact]
	public void WonLocationsFreeTheirGroundGiveFeatsRevealBossesAndTheNextZone()
	{
		Load();
		// Markers 1 to 4 start visible, while 5 and 6 stay hidden until wins reveal them.
		Assert.Equal(new[] { true, true, true, true, false, false }, new[] { 1, 2, 3, 4, 5, 6 }.Select(n => MissionMarker(n).activeSelf));
		Send("Map", "FinishedLocation", 0);
		Assert.True(Place(1).Find("Blank").gameObject.activeSelf);
		Assert.Same(Map.repeatableMission, MissionMarker(1).GetComponent<Renderer>().sharedMaterial);
		Assert.Equal(BuildingType.Unused, Map.buildingTypes[0]);
		Assert.Equal(1, Bank.feats);
		// Location 0 is won a second time here, along with locations 1 and 2. No new feat comes
		// from this, but repeatedCount[0] reads 2 after location 0's two wins.
		foreach (int l in new[] { 0, 1, 2 }) Send("Map", "FinishedLocation", l);
		Assert.Equal(2, Map.repeatedCount[0]);
		Assert.Equal(1, Bank.feats);
		Assert.True(Place(2).Find("Blank").gameObject.activeSelf);
		Assert.False(MissionMarker(5).activeSelf);
		// Marker 5, the boss, shows only once locations 0 to 3 are all won.
		Send("Map", "FinishedLocation", 3);
		Assert.True(MissionMarker(5).activeSelf);

		// The boss: a feat, its ground stays the enemy's, and zone 1 shows.
		Send("Map", "FinishedLocation", 4);
		Assert.Equal(2, Bank.feats);
		Assert.Same(Map.repeatableMission, MissionMarker(5).GetComponent<Renderer>().sharedMaterial);
		Assert.False(Place(5).Find("Blank").gameObject.activeSelf);
		Assert.True(MissionMarker(6).activeSelf && MissionMarker(9).activeSelf);
		Assert.False(MissionMarker(11).activeSelf);
		// Zone 1's boss waits for locations 6 to 9.
		Assert.False(MissionMarker(10).activeSelf);
		// Locations 5 to 8 are markers 6 to 9, and their wins reveal marker 10.
		foreach (int l in new[] { 5, 6, 7, 8 }) Send("Map", "FinishedLocation", l);
		Assert.True(MissionMarker(10).activeSelf);

		Run("click " + EventSpot);
		// The Event adds 10000 to both stocks: 200 + 10000 = 10200 credits and 100 + 10000 = 10100
		// bio.
		Assert.Equal(10200, Bank.credits);
		Assert.Equal(10100, Bank.bio);
	}

	[Fact]
	public void FeatUnlocksAChosenTowerTypeAndIsSpent()
	{
		Load();
		Assert.False(Object("Mission Unlocking").activeSelf);
		Send("Map", "FinishedLocation", 0);
		// The unlocking marker appears a frame after the first win, not at once.
		Run("wait 0.1");
		Assert.True(Object("Mission Unlocking").activeSelf);
		// Gun and Rocket are unlocked and Cannon is unlockable already: only Laser is offered.
		string offer = Run("click " + Unlocking, "show");
		Assert.Contains("Mission: Laser", offer);
		Assert.Contains("Choose Laser", offer);
		Assert.DoesNotContain("Choose Cannon", offer);
		Run("gui Choose Laser", "wait 0.1");
		BuyTowerMenu menu = Object("Buy Tower Menu").GetComponent<BuyTowerMenu>();
		// Choosing marks Laser, index 2, as unlockable but not unlocked. It spends the only feat,
		// hides the marker and is saved.
		Assert.True(menu.unlockable[2]);
		Assert.False(menu.unlocked[2]);
		Assert.Equal(0, Bank.feats);
		Assert.False(Object("Mission Unlocking").activeSelf);
		Assert.DoesNotContain("Choose Laser", Run("show"));
		Assert.True(Saved().unlockable[2]);
	}

	[Fact]
	public void UnlockingOffersAtMostThreeLockedTypesEscapeClosesThemAndNoFeatOffersNone()
	{
		Load();
		BuyTowerMenu menu = Object("Buy Tower Menu").GetComponent<BuyTowerMenu>();
		// With four fresh false arrays every tower type counts as locked.
		menu.unlocked = new bool[4];
		menu.unlockable = new bool[4];
		Flow.UnlockSelection();
		// With no feat nothing is offered, so no screen line starts with Choose.
		Assert.Equal("", string.Join(",", Run("wait 0.02", "show").Split('\n').Where(l => l.StartsWith("Choose"))));
		Bank.feats = 1;
		Flow.UnlockSelection();
		string offer = Run("wait 0.02", "show");
		// One feat offers three of the four locked types, Gun, Cannon and Laser, in that order.
		Assert.Equal("Choose Gun,Choose Cannon,Choose Laser", string.Join(",", offer.Split('\n').Where(l => l.StartsWith("Choose"))));
		Assert.DoesNotContain("Choose", Run("key Escape", "show"));
		Assert.Equal(1, Bank.feats);
	}

	[Fact]
	public void StoryLinesMoveOnByClicksAndTheSideMissionIsAskedAndLoaded()
	{
		Load();
		// currentMission 2 is mission 3.
		Flow.currentMission = 2;
		Flow.FinishedMission();
		string screen = Run("wait 0.1", "show");
		Assert.Contains(" Mission 3: completed", screen);
		Assert.Contains("Location 3 is ours.", screen);
		Assert.Contains("The ground is free to build on.", Run("gui button", "show"));
		// The second click replaces the end story with the side-mission question.
		screen = Run("gui button", "wait 0.02", "show");
		Assert.Contains("Survivors were seen beyond the ridge.\nGo after them?", screen);
		Assert.DoesNotContain("Mission 3: completed", screen);
		// The old Map is kept so its destruction by the reload can be checked. Assert.False relies
		// on Object's bool operator, which is false for a destroyed object.
		GameObject map = Object("Map");
		Run("gui [Y]es", "wait 0.2");
		Assert.True(Object("Load Level Effect").activeSelf);
		Run("wait 0.6");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.False(map);
		// Map now finds the reloaded map, which restored mission 3's win (index 2) from the save.
		Assert.True(Map.finishedLocations[2]);
	}

	[Fact]
	public void EscapeEndsAStoryOrAsksAboutItsSideMissionAndNoReturnsToTheMap()
	{
		Load();
		Flow.StartMission(2);
		Assert.Contains("   Mission 3: start", Run("wait 0.1", "show"));
		// Escape ends the start story and wave set 2 begins.
		Run("key Escape", "key N");
		Assert.False(Object("Story 3 Start").activeSelf);
		Assert.True(Flow.waves[2].gameObject.activeSelf);

		Flow.FinishedMission();
		// Escape on the end story skips straight to the side-mission question.
		Assert.Contains("Go after them?", Run("wait 0.1", "key Escape", "show"));
		Run("gui [N]o", "wait 0.2");
		Assert.False(Object("Story 3 End").activeSelf);
		Assert.False(Flow.waves[2].gameObject.activeSelf);
		Assert.Equal("Level1", Application.loadedLevelName);
		// A No keeps Level1 loaded, turns the waves off and brings the map back on screen.
		Assert.True(Map.GetComponent<SlideInOut>().OnScreen());
	}

	[Fact]
	public void PlayerEnteringTheSupplyDropShowsItsMessageAndRewardsTheSavedProgress()
	{
		Load();
		ExportData data = GameObject.FindGameObjectWithTag("ExportData").GetComponent<ExportData>();
		// Holding Horizontal for three seconds walks the player into the supply drop.
		Assert.Contains("Supply drop found!\n+500 metal, +50 bio", Run("axis Horizontal 1", "wait 3", "axis Horizontal 0", "show"));
		// The reward goes only to the saved data, 200 + 500 = 700 and 100 + 50 = 150, while the
		// Bank stays at 200.
		Assert.Equal(700, data.credits);
		Assert.Equal(150, data.bio);
		Assert.Equal(200, Bank.credits);
		// The message is gone seven seconds later.
		Assert.DoesNotContain("Supply drop found!", Run("wait 7", "show"));
	}

	[Fact]
	public void TriggerRewardsOncePerCooldownAndCanLoadALevelAfterIt()
	{
		Engine.LoadScene("Level1");
		DisplayMessage drop = Object("Supply Drop").GetComponent<DisplayMessage>();
		// The drop is switched to give a feat, load Start and disable itself once triggered.
		drop.giveFeat = true;
		drop.loadLevelAfterTrigger = true;
		drop.disableAfterTrigger = true;
		drop.levelName = "Start";
		Transform cam = Object("Main Camera").transform;
		ExportData data = GameObject.FindGameObjectWithTag("ExportData").GetComponent<ExportData>();
		Run("wait 0.1");
		// The camera is moved out, in at x 0 and out again, a frame apart.
		cam.position = new Vector3(30, 80, 0);
		Run("wait 0.1");
		cam.position = new Vector3(0, 80, 0);
		Run("wait 0.1");
		cam.position = new Vector3(30, 80, 0);
		Run("wait 5");
		Assert.Equal(1, data.feats);
		// Only one reward is counted: 200 + 500 = 700 credits and one feat.
		Assert.Equal(700, data.credits);
		// The load has not happened about five seconds after the trigger, and it has happened five
		// and a half seconds later.
		Assert.Equal("Level1", Application.loadedLevelName);
		Run("wait 5.5");
		Assert.Equal("Start", Application.loadedLevelName);
	}

	[Fact]
	public void ProgressSavedInLevel1ComesBackWhenItIsLoadedAgain()
	{
		Load();
		Run("wait 6");
		Bank.credits = 100;
		// Under the mapping above, screen 700 495 is map place (0, 10), where the Gun tower is
		// later found at (0, 0, 10).
		Run("gui Gun", "click 700 495", "wait 0.1", "click " + EventSpot);
		Send("Map", "FinishedLocation", 1);
		Drag(Construction, Location2);
		Run("gui [Y]es", "wait 0.2");

		Engine.Reset();
		Load();
		// The Event's 10000 and the Construction's 200 account for 100 + 10000 − 200 = 9900. The
		// missing 100 went on the Gun.
		Assert.Equal(9800, Bank.credits);
		Assert.True(Map.finishedLocations[1]);
		Assert.Same(Map.repeatableMission, MissionMarker(2).GetComponent<Renderer>().sharedMaterial);
		Transform building = Place(2).Find("Construction(Clone)");
		Assert.Equal(Vector3.one / 2, building.localScale);
		Assert.False(Place(2).Find("Blank").gameObject.activeSelf);
		Assert.False(Map.finishedBuildings[1]);
		Assert.Equal(1, Bank.soldiers);
		Transform tower = Object("Towers").transform.GetChild(0);
		Assert.Equal(TowerType.Gun, tower.GetComponent<TurretAim>().towerType);
		Assert.Equal(new Vector3(0, 0, 10), tower.position);

		// A saved tower with no free spot near it comes back where it stood, on no spot.
		ExportData data = GameObject.FindGameObjectWithTag("ExportData").GetComponent<ExportData>();
		// The saved tower is moved to x 30 on disk only, and the reload must place it there
		// without throwing.
		data.posX[0] = 30;
		data.Save();
		Engine.Reset();
		Load();
		Assert.Equal(new Vector3(30, 0, 10), Object("Towers").transform.GetChild(0).position);
		Assert.DoesNotContain(Debug.Lines, l => l.Contains("Exception"));
	}
}
