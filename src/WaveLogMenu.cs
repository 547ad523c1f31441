using UnityEngine;
using System.Collections;

/// <summary>
/// Window with the current wave's enemy and amount and the next wave's, or Victory when none follows.
/// </summary>
public class WaveLogMenu : MonoBehaviour {
	public GUISkin mySkin;
	private Rect windowRect = new Rect (Screen.width - 400, 0, 400, 120);
	private string waveText;
	private string nextText;

	public void SetNextWave (int wave, Transform prefab, int amount, Transform nextPrefab, int nextAmount) {
		waveText = "Wave " + (wave + 1) + ": " + amount + " x " + prefab.name;
		if (nextPrefab) {
			nextText = "Next: " + nextAmount + " x " + nextPrefab.name;
		} else {
			nextText = "Next: Victory";
		}
	}

	void DoMyWindow (int windowID) {
		GUILayout.BeginVertical ();
		GUILayout.Label (waveText);
		GUILayout.Label (nextText);
		GUILayout.EndVertical ();
		GUI.DragWindow (new Rect (0, 0, 10000, 10000));
	}

	void OnGUI () {
		if (waveText != null) {
			GUI.skin = mySkin;
			windowRect = GUI.Window (6, windowRect, DoMyWindow, string.Empty);
		}
	}
}
