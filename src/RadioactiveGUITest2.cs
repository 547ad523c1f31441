using UnityEngine;

public class RadioactiveGUITest2 : MonoBehaviour {
	
	public bool doWindow0 = true; 
	public bool doWindow1 = true;  
	public bool doWindow2 = true;
	
	public GUISkin mySkin;
	/// <summary>
	/// All rectangles are in fixed pixels on a 1400 by 790 layout, and the GUI does not scale with
	/// screen size.
	/// </summary>
	private Rect TestBackground = new Rect (0f, 0f, 1400, 790); 
	private Rect windowRect0 = new Rect(490f, 80f, 400, 550);
	private Rect windowRect1 = new Rect(940f, 40f, 400, 550);
	private Rect windowRect2 = new Rect(40f, 40f, 400, 550);
	
	private float HorizSliderValue = 0.5f;
	private float VertSliderValue = 0.5f;
	private string[] selStrings = new string[] {"Radio Button 1", "Radio Button 2"};
	
	private Vector2 scrollPosition;
	private bool ToggleBTN;
	private int selGridInt = 0;
	
	string TestText = "Lorem Ipsum is simply dummy text of the " +
		"\nprinting and typesetting industry. " +
		"\nLorem Ipsum has been the industry's standard dummy text ever since the 1500s, " +
		"\nwhen an unknown printer took a galley of type " +
		"\nand scrambled it to make a type specimen book. " +
		"\nIt has survived not only five centuries, but also the leap into electronic typesetting, " +
		"\nremaining essentially unchanged. " +
		"\nIt was popularised in the 1960s with the release of " +
		"\nLetraset sheets containing Lorem Ipsum passages, " +
		"\nand more recently with desktop publishing software like Aldus PageMaker " +
		"\nincluding versions of Lorem Ipsum.";
	
	// Make the contents of the window0
	void DoMyWindow0 (int windowID) {
	
		// Create the whole window as a grouping element in vertical fashion
		GUILayout.BeginVertical();
	
		// Create a simple label centered
		GUILayout.Label("Standard Label");
	
		// Make a simple button
		GUILayout.Button ("Button");
	
		// Make a Toggle Button
		ToggleBTN = GUILayout.Toggle (ToggleBTN, "This is a Toggle Button");
		
		// Create text area
		GUILayout.TextArea("This is a textarea.\nIt can be expanded\nby using \\n");
		
		// Make a single-line text field
		GUILayout.TextField("Score: 1234567890");
		
		// Create Progressbar - Label stretched by the color pattern of mask
		GUI.Label(new Rect(70, 390, 256, 32), "", "ProgressBar");
		
		// Create Decoration Bar - Label stretched by the color pattern of mask
		GUI.Label(new Rect(70, 440, 256, 64), "", "Deco2");
		
		// Call our closing Tag
		GUILayout.EndVertical();
	
		// Make the window be draggable
		GUI.DragWindow (new Rect(0,0, 10000, 10000));	
	}
	
	// Make the contents of the window 1
	void DoMyWindow1 (int windowID) {
	
		// Create the whole window as a grouping element in vertical fashion
		GUILayout.BeginVertical();
		
		// Begin scrollable text with scrollbars. ScrollText has no design but enables scrollbars
		GUILayout.BeginHorizontal();
		// Both scrollbars are always shown, whatever the length of the text.
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, true, true);
		GUILayout.Label(TestText , "ScrollText");
		
		GUILayout.EndScrollView();
		GUILayout.EndHorizontal();
		
		// Jump to lower location of the window
		GUILayout.Space(25);
		
		// Create horizontal slider
		HorizSliderValue = GUILayout.HorizontalSlider(HorizSliderValue, 0.0f, 1.1f, GUILayout.Width (180));
		
		// Create horizontally centered controlls
		GUILayout.BeginHorizontal();
		// The vertical slider uses the same 0 to 1.1 range as the horizontal one.
		VertSliderValue = GUILayout.VerticalSlider(VertSliderValue, 0.0f, 1.1f, GUILayout.Height(80));
		
		GUILayout.EndHorizontal();
		
		// Create Minimap+Grid with random backround image
		GUI.Label(new Rect(80, 300, 256, 256) , "", "MinimapSample");
		// The minimap style is drawn on the same rectangle after the sample, so it lies on top of
		// it.
		GUI.Label(new Rect(80, 300, 256, 256) , "", "Minimap");
		
		// Differend low
		GUILayout.Space(120);
		
		// Call our closing Tag
		GUILayout.EndVertical();
	
		// Make the window be draggable
		GUI.DragWindow (new Rect(0,0, 10000, 10000));	
	}

	// Make the contents of th window 2
	void DoMyWindow2 (int windowID) {
	
		// Create the whole window as a grouping element in vertical fashion
		GUILayout.BeginVertical();
		
		// Create a simple label centered
		GUILayout.Label("Radioactive GUI");
		
		// Create textfield with custom width
		GUILayout.TextArea("Radioactive is a GUI skin for Unity. Rusty, metallic backgrounds mixed with electronic elements - perfect for any game in a post - apocalyptic setting.");
	
		// Toggle Buttons for opening next window
		doWindow0 = GUILayout.Toggle (doWindow0, "Standard Components");
		// Window 2 holds no toggle for itself. Once it is hidden, it can only come back through
		// the inspector field.
		doWindow1 = GUILayout.Toggle (doWindow1, "Sliders and Scrollbars");
		
		// Create Decoration Bar - Label stretched by the color pattern of mask
		GUI.Label(new Rect(70, 420, 256, 64), "", "Deco1");
		
		// Call our closing Tags
		GUILayout.EndVertical();
	
		// Make the window be draggable
		GUI.DragWindow (new Rect(0,0, 10000, 10000));	
	}

	void OnGUI () {
	
		// Declaration: The contents of the style settings in the inspector are taken by default
		GUI.skin = mySkin;
	
		// Create Main-Menu-GUI Background
		GUI.Label (TestBackground, "", "Background");	
	
		// Create Windows with contents and make them draggable
		if (doWindow0)
			windowRect0 = GUI.Window (0, windowRect0, DoMyWindow0, "");
		
		// These empty groups draw nothing.
		GUI.BeginGroup(new Rect(0, 0, 100, 100));
		GUI.EndGroup();
		
		if (doWindow1)
			windowRect1 = GUI.Window (1, windowRect1, DoMyWindow1, "");

		GUI.BeginGroup(new Rect(0, 0, 100, 100));
		GUI.EndGroup();
		
		if (doWindow2)
			windowRect2 = GUI.Window (2, windowRect2, DoMyWindow2, "");
		
		GUI.BeginGroup(new Rect(0, 0, 100, 100));
		GUI.EndGroup();
	
	}
}
