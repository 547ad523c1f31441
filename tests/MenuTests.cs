/*
 * Exercises the Start scene and the save file. It checks the starter menu's notice and progress
 * text, the Play button's level load, the quit and exit prompts, and that ExportData saves and
 * reads every field back. Saved values are read by adding a new ExportData component to a fresh
 * GameObject. One test writes a file of another type into saveFolder to check that it is refused
 * and then overwritten. Another loads levels back and forth to check that exactly one ExportData
 * object survives.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void ExpiredAlphaHidesTheStarterMenuButShowsHeaderAndNotice()
	{
		Engine.LoadScene("Start");
		string screen = Run("wait 1", "show");
		Assert.Contains("Alpha (20150301)", screen);
		Assert.Contains("Closed  alpha  test", screen);
		Assert.DoesNotContain("Version:", screen);
		// In this build the starter menu stays hidden and no version line is shown, while the
		// header and the notice still appear.
		Assert.False(Object("Starter Menu").activeSelf);
	}

	[Fact]
	public void StarterMenuShowsProgressAndPlayLoadsLevel1()
	{
		Engine.LoadScene("Start");
		// A click that no button takes is dropped: it doesn't start the game once the menu shows.
		Run("gui Play1");
		// The menu is forced on, since this build otherwise keeps it hidden.
		Object("Starter Menu").SetActive(true);
		string screen = Run("wait 0.1", "show");
		Assert.False(Object("Load Level Effect").activeSelf);
		// Without any saved progress the menu shows the same starting stock as the map: 200 Metal,
		// 100 Bio and 2 Soldiers.
		Assert.Contains("Version: Alpha (20150301)\nMission: 0\nMetal: 200\nBio: 100\nDefenses: 0\nBuildings: 0/0\nSoldiers: 2/2", screen);
		Run("gui Play1");
		Assert.True(Object("Load Level Effect").activeSelf);
		// Play switches the music off and removes the starter menu. Start is still loaded at 0.3
		// seconds, and Level1 has taken its place by 0.7.
		Assert.False(Object("Music").activeSelf);
		Assert.Null(GameObject.Find("Starter Menu"));
		Run("wait 0.3");
		Assert.Equal("Start", Application.loadedLevelName);
		Run("wait 0.4");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void StarterMenuWithoutExportDataShowsZeros()
	{
		Engine.LoadScene("Start");
		GameObject.Destroy(GameObject.FindGameObjectWithTag("ExportData"));
		// Destroy only queues the object with the engine, so a short wait is needed before it is
		// gone.
		Run("wait 0.02");
		Object("Starter Menu").SetActive(true);
		// With no ExportData object every figure falls back to zero.
		Assert.Contains("Mission: 0\nMetal: 0\nBio: 0\nDefenses: 0\nBuildings: 0/0\nSoldiers: 0/0", Run("wait 0.1", "show"));
	}

	[Fact]
	public void ExportDataSavesAndReadsEveryFieldBack()
	{
		Engine.LoadScene("Start");
		ExportData saved = GameObject.FindGameObjectWithTag("ExportData").GetComponent<ExportData>();
		saved.credits = 321;
		saved.bio = 45;
		saved.wisardLvl = 3;
		saved.finishedLocations = new bool[] { true, false, true };
		saved.buildingTypes = new BuildingType[] { BuildingType.Enemy, BuildingType.Soldier };
		saved.timeToFinish = new System.TimeSpan[] { System.TimeSpan.FromMinutes(5) };
		saved.timeFinished = new System.DateTime[] { new System.DateTime(2026, 1, 2) };
		saved.towerType = new TowerType[] { (TowerType)1 };
		saved.posZ = new float[] { 7.5f };
		saved.animationName = new string[] { "fire" };
		saved.Save();

		ExportData read = new GameObject("Read").AddComponent<ExportData>();
		Assert.Equal(321, read.credits);
		Assert.Equal(45, read.bio);
		Assert.Equal(3, read.wisardLvl);
		// The arrays come back with their full lengths and values, not just their first entries.
		Assert.Equal(new bool[] { true, false, true }, read.finishedLocations);
		Assert.Equal(BuildingType.Soldier, read.buildingTypes[1]);
		Assert.Equal(System.TimeSpan.FromMinutes(5), read.timeToFinish[0]);
		Assert.Equal(new System.DateTime(2026, 1, 2), read.timeFinished[0]);
		Assert.Equal((TowerType)1, read.towerType[0]);
		Assert.Equal(7.5f, read.posZ[0]);
		Assert.Equal(new string[] { "fire" }, read.animationName);
	}

	[Fact]
	public void SavedLevelBelowOneLoadsAsOne()
	{
		Engine.LoadScene("Start");
		ExportData saved = GameObject.FindGameObjectWithTag("ExportData").GetComponent<ExportData>();
		saved.wisardLvl = 0;
		saved.Save();
		// A saved wisardLvl of 0 reads back as 1.
		Assert.Equal(1, new GameObject("Read").AddComponent<ExportData>().wisardLvl);
	}

	[Fact]
	public void SaveFileNamingAnotherTypeIsRefused()
	{
		using (FileStream file = File.Create(Path.Combine(saveFolder, "tdInfo.dat")))
			new BinaryFormatter().Serialize(file, new System.Collections.ArrayList { 1 });
		ExportData read = new GameObject("Read").AddComponent<ExportData>();
		Assert.Contains(Debug.Lines, line => line.Contains("SerializationException") && line.Contains("Unexpected type"));
		// The read logs the refusal and keeps the default 200 credits.
		Assert.Equal(200, read.credits);
		// The refused file is closed, so the next save replaces it.
		read.credits = 5;
		read.Save();
		Assert.Equal(5, new GameObject("Read again").AddComponent<ExportData>().credits);
	}

	[Fact]
	public void MakeExportDataMakesOneThatSurvivesLevelLoads()
	{
		Engine.LoadScene("Start");
		GameObject data = GameObject.FindGameObjectWithTag("ExportData");
		foreach (string level in new[] { "Level1", "Start", "Level1", "Start" })
		{
			Engine.LoadScene(level);
			Run("wait 0.1");
			// Each load leaves exactly one tagged object. The == compares live objects by
			// reference, so it must be the very object found in Start.
			Assert.Single(GameObject.FindGameObjectsWithTag("ExportData"));
			Assert.True(data == GameObject.FindGameObjectWithTag("ExportData"));
		}
	}

	[Fact]
	public void ProgressTextShowsSavedBio()
	{
		Engine.LoadScene("Start");
		ExportData data = GameObject.FindGameObjectWithTag("ExportData").GetComponent<ExportData>();
		data.bio = 77;
		data.feats = 2;
		// InitiateGui rebuilds the text, so the changed bio appears. The two feats leave Commander
		// lvl at 1.
		GameObject.Find("Progress Info").GetComponent<ProgressInfoGui>().InitiateGui();
		Assert.Contains("Metal: 200\nBio: 77\nCommander lvl: 1\nSoldiers: 2/2", Run("show"));
	}

	[Fact]
	public void EscapeAsksAndNoLeavesEverythingAsItWas()
	{
		Engine.LoadScene("Start");
		// The No clicked before any prompt has nothing to answer. Escape then asks, and key N
		// closes the question without quitting.
		Assert.Contains("QUIT GAME?", Run("wait 0.1", "gui [N]o", "key Escape", "wait 0.2", "show"));
		Assert.DoesNotContain("QUIT GAME?", Run("key N", "wait 0.2", "show"));
		Assert.Equal("Start", Application.loadedLevelName);
		Assert.False(Application.quit);
		Assert.Contains("QUIT GAME?", Run("key Escape", "show"));
		Run("gui [Y]es", "wait 0.2");
		// Only Yes sets Application.quit.
		Assert.True(Application.quit);
	}

	[Fact]
	public void EscapeInLevelAsksToExitAndYesLoadsTheMenu()
	{
		Engine.LoadScene("Level1");
		Assert.Contains("EXIT TO MENU?", Run("wait 0.1", "key Escape", "show"));
		// In Level1 the Escape question is an exit to the menu, and Y loads Start.
		Run("key Y", "wait 1");
		Assert.Equal("Start", Application.loadedLevelName);
	}
}
