using UnityEngine;
using System.Collections;

/// <summary>
/// On-screen log: keeps the last few lines and shows them in its GUIText.
/// </summary>
public class Log : MonoBehaviour {
	public int lines = 5;
	public string text = string.Empty;

	public void AddText (string newText) {
		text += newText;
		string[] l = text.Split ('\n');
		if (l.Length > lines) {
			text = string.Join ("\n", l, l.Length - lines, lines);
		}
		if (guiText) {
			guiText.text = text;
		}
	}
}
