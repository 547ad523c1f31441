/*
 * Writes headerText to this object's GUIText when the scene starts.
 */
using UnityEngine;

public class MenuHeader : MonoBehaviour {
	public string headerText = "Alpha (20150301)";

	void Start () {
		guiText.text = string.Format(headerText);
	}
}
