/*
 * Shows a fixed header text on the attached GUIText and makes the cursor visible when the object
 * starts.
 */
using UnityEngine;

public class ScriptedText: MonoBehaviour {
	/// <summary>
	/// Indexes headerText, which holds one entry, so only 0 is valid; any other value throws in
	/// Start.
	/// </summary>
	public int textId;
	
	string[] headerText = {
		"Closed  alpha  test - Do  not  distribute!  Expires  01.Mai.2015\n" +
		"\nPlanned  features:\n" +
		" *  Backer  created  zombies  and  weapons --> www. towergame .example\n" +
		" *  Create  and  levelup  survivors  with  unique  perks  and  abilities\n" +
		" *  Permanent  towers  with  skill  trees\n" +
		" *  Loot,  weapons  and  artifacts. " +
		" *  Unlock  new  areas,  maps  and  side  missions\n" +
		" *  Deeper  story  and  interaction  with  survivors.  Combat  stress  and  insanity\n" +
		" *  Complete  GUI  makeover  and  tutorial  ++\n" +
		"\nKnown  bugs: \n" +
		" *  Enemies  move  through  walls,  pathfining  in  progress)\n" +
		" *  Cant  move  survivors\n" +
		" *  No  way  to  save  game\n" +
		" *  Animation  glitches,  cant  see  bullets from  towers  etc.\n" +
		"\nSelect  the  mission  you  want  to  play:"
	};
	
	void Start()
	{
		// string.Format with no arguments returns the text unchanged as long as it holds no
		// braces.
		guiText.text = string.Format(headerText[textId]);
		Screen.showCursor = true;
	}
	
}
