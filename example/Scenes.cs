// The scenes, built in code the way the engine would load them, with blank placeholders for
// art and sound: "Start" (the menu) and "Level1" (the map and the missions).
using System;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Start", BuildStart);
		Engine.RegisterScene("Level1", BuildLevel1);
	}

	// A new object in the scene being built, under parent when one is given.
	public static GameObject Make(string name, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Make<T>(string name, Transform parent = null, string tag = null) where T : Component
	{
		return Make(name, parent, tag).AddComponent<T>();
	}

	static void MainCamera(Vector3 position)
	{
		GameObject cam = Make("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.transform.position = position;
	}

	public static void BuildStart()
	{
		MainCamera(new Vector3(0, 50, 0));
		Make<ExportData>("Export Data", null, "ExportData");
		StarterMenu starterMenu = Make<StarterMenu>("Starter Menu");
		LoadLevel loadLevel = Make<LoadLevel>("Load Level");
		loadLevel.loadlevelEffect = Make("Load Level Effect", loadLevel.transform).transform;
		loadLevel.music = Make("Music", loadLevel.transform).transform;
		loadLevel.music.gameObject.AddComponent<AudioSource>();
		Make<ConfirmBox>("Confirm Box");
		GameObject quit = Make("Quit To Menu");
		Make("Receiver Ready", quit.transform);
		Make("Receiver Answer", quit.transform);
		quit.AddComponent<QuitToMenu>();
		Make<GUIText>("Menu Header").gameObject.AddComponent<MenuHeader>();
		Make<GUIText>("Scripted Text").gameObject.AddComponent<ScriptedText>();
		Make<GUIText>("Progress Info").gameObject.AddComponent<ProgressInfoGui>();
		DateChecker dateChecker = Make<DateChecker>("Date Checker");
		dateChecker.theseWillExpire = new Transform[] { starterMenu.transform };
		dateChecker.setActive = false;
	}

	// A prefab: kept out of the scene until the scripts clone it.
	public static GameObject Prefab(string name, string tag = null)
	{
		return Engine.Prefab(Make(name, null, tag));
	}

	public static void BuildLevel1()
	{
		MainCamera(new Vector3(0, 50, 0));
		MakeExportData makeExportData = Make<MakeExportData>("Make Export Data");
		makeExportData.exportDataPrefab = Prefab("Export Data", "ExportData").transform;
		makeExportData.exportDataPrefab.gameObject.AddComponent<ExportData>();
		Make<Bank>("Bank").gameObject.AddComponent<AudioSource>();
		Make<GUIText>("Log").gameObject.AddComponent<Log>();
		Make<ConfirmBox>("Confirm Box");
		GameObject quit = Make("Quit To Menu");
		Make("Receiver Ready", quit.transform);
		Make("Receiver Answer", quit.transform);
		quit.AddComponent<QuitToMenu>();
		LoadLevel loadLevel = Make<LoadLevel>("Load Level");
		loadLevel.loadlevelEffect = Make("Load Level Effect", loadLevel.transform).transform;
		loadLevel.music = Make("Music", loadLevel.transform).transform;
		Make<GUIText>("Animated Gui Text").gameObject.AddComponent<AnimatedGuiText>();
		GameFlow gameFlow = Make<GameFlow>("Game Flow");
		BuildMap(gameFlow);
		BuildMissions(gameFlow);
		BuildTowers(gameFlow);
		BuildScreen(gameFlow);
	}
}
