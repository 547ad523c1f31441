using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, with the scenes registered and a save folder of its own.
public abstract class GameTest : IDisposable
{
	protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "td-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset();
		UnityEngine.Random.HostSeed(7);
		Scenes.Register();
		Directory.CreateDirectory(saveFolder);
		Application.persistentDataPath = saveFolder;
	}

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(saveFolder, true);
	}

	// Runs typed commands as the host does and returns what they printed.
	protected static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		foreach (string line in lines) Host.Execute(line, output);
		return output.ToString();
	}

	// Stands in for longer play with a message to a named object, as a test may and the host does not.
	protected static void Send(string name, string method, object arg = null)
	{
		if (arg == null) Object(name).SendMessage(method);
		else Object(name).SendMessage(method, arg);
	}

	// An object of the scene, active or not.
	protected static GameObject Object(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}
}
