// Stand-in for the standard assets' cross-platform input: a virtual button is pressed through
// Input.GetButtonDown(name) or by an on-screen Button whose object has that name.
using UnityEngine;

public static class CrossPlatformInput
{
	public static bool GetButtonDown(string name)
	{
		if (Input.GetButtonDown(name))
			return true;
		foreach (Button b in Button.live)
			if (b.name == name && b.Pressed())
				return true;
		return false;
	}
}
