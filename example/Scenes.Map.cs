// Level1's map side: mission markers, locations to win and build on, the buildings, the unlocking
// windows, the stories of each mission, and a trigger that shows a message to the player.
using System;
using UnityEngine;

public static partial class Scenes
{
	// Map places, (x, z) on the ground under the camera; screen pixel = (700 + 10x, 395 + 10z) while the map is home.
	static readonly Vector2[] mapLocations = {
		new Vector2(-55, -20), new Vector2(-45, -5), new Vector2(-55, 10), new Vector2(-40, 22), new Vector2(-25, 5),
		new Vector2(-10, -15), new Vector2(0, 0), new Vector2(-5, 20), new Vector2(15, 15), new Vector2(20, -10),
		new Vector2(45, 5) };
	static readonly string[] buildingNames = { "Construction", "Engineer", "Soldier", "Research" };

	static GameObject MapPart(string name, Transform parent, string tag, float x, float y, float z, float size)
	{
		GameObject go = Make(name, parent, tag);
		go.transform.localPosition = new Vector3(x, y, z);
		go.AddComponent<Renderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(size, 2, size);
		return go;
	}

	static void BuildMap(GameFlow gameFlow)
	{
		// The map lies above the battlefield, so its markers take the clicks while it is home.
		// GameFlow's first toggle (StartMission) sends it to its destination, out of view; the end story brings it home.
		Vector3 home = new Vector3(0, 10, 0);
		Transform origin = Make("Map Origin").transform;
		origin.position = home;
		Make("Map Starting Point");
		Make("Map Stoping Point");
		Transform away = Make("Map Destination").transform;
		away.position = new Vector3(0, 10, 1000);

		GameObject map = Make("Map");
		MapControl mapControl = map.AddComponent<MapControl>();
		mapControl.repeatableMission = new Material { name = "Repeatable Mission" };
		SlideInOut slide = map.AddComponent<SlideInOut>();
		slide.origin = origin;
		slide.destination = away;
		Make("Show Map Sound", map.transform).AddComponent<AudioSource>();
		Sound("Construct Sound Hammer", map.transform);
		Sound("Construct Sound Saw", map.transform);
		Make("Receiver Ready", map.transform);
		Make("Receiver Answer", map.transform);

		Transform locations = Make("Locations", map.transform).transform;
		Transform missions = Make("Missions", map.transform).transform;
		for (int i = 0; i < mapLocations.Length; i++)
		{
			Vector2 p = mapLocations[i];
			GameObject location = MapPart((i + 1).ToString(), locations, "Location", p.x, 0, p.y, 2);
			Make("Blank", location.transform).AddComponent<Renderer>().transform.localPosition = Vector3.zero;
			MapPart((i + 1).ToString(), missions, "Mission", p.x, 1, p.y + 3, 2);
		}
		Transform buildings = Make("Buildings", map.transform).transform;
		for (int i = 0; i < buildingNames.Length; i++)
			MapPart(buildingNames[i], buildings, "Building", -30 + 10 * i, 0, -33, 3);
		MapPart("Mission Unlocking", map.transform, "Unlocking", 55, 0, 30, 4);
		MapPart("Event", map.transform, "Event", 60, 0, -33, 3);
		map.transform.position = home;   // built at the world's origin, so its children's places are their map places

		GameObject infoMap = Make("Info Map");
		infoMap.transform.position = new Vector3(0.02f, 0.98f, 0);
		infoMap.AddComponent<InfoMap>();

		// A start and an end story per mission; the end of mission 3 offers a side mission.
		int count = mapLocations.Length;
		gameFlow.startStories = new StoryDialog[count];
		gameFlow.endStories = new StoryDialog[count];
		gameFlow.sideMissions = new string[count];
		Transform stories = Make("Stories").transform;
		for (int m = 0; m < count; m++)
		{
			bool boss = m == 4 || m == 9;
			gameFlow.startStories[m] = Story("Story " + (m + 1) + " Start", stories, 100 + m, true,
				boss ? "A warlord holds location " + (m + 1) + "." : "Raiders are moving on location " + (m + 1) + ".",
				boss ? "Break his army and the way beyond is open." : "Build towers along their path and hold it.");
			gameFlow.endStories[m] = Story("Story " + (m + 1) + " End", stories, 200 + m, false,
				"Location " + (m + 1) + " is ours.", boss ? "Our engineers can open a new tower type." : "The ground is free to build on.");
		}
		StoryDialog side = gameFlow.endStories[2];
		side.hasSideMission = true;
		side.questionToPlayer = "Survivors were seen beyond the ridge.\nGo after them?";
		Make("Receiver Ready", side.transform);
		Make("Receiver Answer", side.transform);
		gameFlow.sideMissions[2] = "Level1";   // the only mission scene in this build

		// One window per tower type that a feat can make unlockable.
		Transform unlockings = Make("Unlockings").transform;
		string[] pitch = { "Fast and cheap.", "Slow, heavy shells.", "Burns through armour.", "Hits hard from afar." };
		gameFlow.unlockings = new StoryUnlocking[pitch.Length];
		for (int t = 0; t < pitch.Length; t++)
		{
			StoryUnlocking u = Make<StoryUnlocking>("Unlock " + (TowerType)t, unlockings);
			u.towerType = (TowerType)t;
			u.textLine = pitch[t];
			u.actorIcon = "Engineer";
			u.actorName = "Chief Engineer";
			gameFlow.unlockings[t] = u;
		}

		// The camera carries the player's collider; panning over the supply drop shows its message.
		GameObject player = Make("Player", GameObject.Find("Main Camera").transform, "Player");
		player.transform.localPosition = Vector3.zero;
		player.AddComponent<BoxCollider>();
		DisplayMessage drop = Make<DisplayMessage>("Supply Drop");
		drop.transform.position = new Vector3(30, 50, 0);
		BoxCollider trigger = drop.gameObject.AddComponent<BoxCollider>();
		trigger.isTrigger = true;
		trigger.size = new Vector3(4, 4, 4);
		drop.message = "Supply drop found!\n+500 metal, +50 bio";
		drop.giveCredits = 500;
		drop.giveBio = 50;
	}

	static StoryDialog Story(string name, Transform parent, int id, bool start, params string[] lines)
	{
		StoryDialog s = Make<StoryDialog>(name, parent);
		s.id = id;
		s.start = start;
		s.textLines = lines;
		s.actorIcon = new string[] { "Commander", "Commander" };
		s.actorName = new string[] { "Commander", "Commander" };
		s.gameObject.SetActive(false);
		return s;
	}
}
