// The host program: does the engine's part for the game's scripts. It loads the scene "Start",
// runs the frame loop and reads typed commands, one a line, until its input ends.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Steps are run in the order the host calls them: Main registers the scenes before loading Start,
/// and every input command sets its input and then advances the engine itself.
/// </summary>
public static class Host
{
	/// <summary>
	/// Length in seconds of one simulated step. Each input command runs one or two steps of this
	/// length after it sets the input.
	/// </summary>
	public const float Frame = 0.02f;

	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("Start");
		string line;
		// Application.quit is checked before each read, so a script that quits ends the loop after
		// the command that set it.
		while (!Application.quit && (line = Console.ReadLine()) != null)
			Execute(line, Console.Out);
	}

	// Runs one typed command; what it prints goes to output.
	public static void Execute(string line, TextWriter output)
	{
		// Splitting drops empty entries, so "  key   a " gives exactly ["key", "a"].
		string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return;
		// rest is the text after the command word with its inner spaces kept, so gui and inspect
		// can take names that contain spaces.
		string rest = line.Trim().Substring(p[0].Length).Trim();
		switch (p[0])
		{
			case "wait": Engine.Run(Number(p[1])); break;
			case "key": Input.HostKey((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true)); Engine.Step(Frame); Engine.Step(Frame); break;
			case "button": Input.HostButton(p[1]); Engine.Step(Frame); break;
			case "click": Input.HostMouse("click", Number(p[1]), Number(p[2])); Engine.Step(Frame); Engine.Step(Frame); break;
			case "down": case "move": case "up": Input.HostMouse(p[0], Number(p[1]), Number(p[2])); Engine.Step(Frame); break;
			// The axis name is every word between the command and the last word, and the last word
			// is the value: "axis Mouse X 0.5" sets "Mouse X" to 0.5.
			case "axis": Input.HostAxis(string.Join(" ", p.Skip(1).Take(p.Length - 2)), Number(p[p.Length - 1])); break;
			case "touch":
				// Touches come as triples of phase, x and y after the word. p.Length / 3 counts
				// them: "touch began 10 20 moved 30 40" has 7 words, which gives 2 touches with
				// finger ids 0 and 1.
				Touch[] touches = new Touch[p.Length / 3];
				for (int i = 0; i < touches.Length; i++)
				{
					touches[i].fingerId = i;
					touches[i].phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), p[1 + i * 3], true);
					touches[i].position = new Vector2(Number(p[2 + i * 3]), Number(p[3 + i * 3]));
				}
				Input.HostTouches(touches);
				Engine.Step(Frame);
				break;
			case "gui": GUI.HostClick(rest); Engine.Step(Frame); break;
			case "show": Show(output); break;
			case "inspect": Inspect(rest, output); break;
			default: output.WriteLine("Unknown command: " + p[0]); break;
		}
	}

	static float Number(string s)
	{
		// Invariant culture, so "0.5" parses the same whatever the machine's locale.
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	static void Show(TextWriter output)
	{
		foreach (GameObject go in Engine.Objects)
		{
			GUIText text = go.GetComponent<GUIText>();
			// Only active objects with an enabled GUIText and non-empty text are listed, as
			// "[name] text". The non-empty GUI lines follow them.
			if (go.activeInHierarchy && text != null && text.enabled && !string.IsNullOrEmpty(text.text))
				output.WriteLine("[" + go.name + "] " + text.text);
		}
		foreach (string shown in GUI.Shown)
			if (!string.IsNullOrEmpty(shown)) output.WriteLine(shown);
	}

	static void Inspect(string name, TextWriter output)
	{
		// Takes the first object with exactly this name. Engine.Objects already leaves out
		// destroyed objects and prefabs.
		GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name);
		if (go == null) { output.WriteLine("No object " + name); return; }
		output.WriteLine(go.name + " at " + go.transform.position + (go.activeInHierarchy ? " active" : " inactive"));
		foreach (Component c in go.GetComponents<Component>())
		{
			// Only scripts are listed, each with its public instance fields. Arrays print element
			// by element in brackets, as "[1, 2, 3]".
			if (!(c is MonoBehaviour)) continue;
			output.WriteLine("  " + c.GetType().Name);
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object v = f.GetValue(c);
				if (v is Array a) v = "[" + string.Join(", ", a.Cast<object>()) + "]";
				output.WriteLine("    " + f.Name + " = " + v);
			}
		}
	}
}
