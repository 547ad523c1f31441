/*
 * Shows one of three draggable windows that offer a tower unlock, placed left of, at or right of
 * screen center, picked by ShowChoice. The window shows one text line, an actor icon and name, and
 * a tower image. Its Choose button unlocks the tower in GameFlow and hides the window, and Escape
 * or Reset hides it too.
 */
using UnityEngine;

public class StoryUnlocking : MonoBehaviour
{
    public GUISkin mySkin;
    public int id = 1001;
    private Rect windowRect;
    private Vector2 scrollPosition;
    private string title;
    private GameFlow gameFlow;
    private float cooldown;

    public string textLine;
    public string actorIcon;
    public string actorName;

    public TowerType towerType;

    /// <summary>
    /// Three slots 400 pixels apart, each 400 by 550, e.g. on a 1920x1080 screen the x values are
    /// 360, 760 and 1160 and y is 265.
    /// </summary>
    private Rect[] windowRects = new Rect[3] {
	    new Rect ((Screen.width /2) - 600, (Screen.height /2) - 275, 400, 550),
    	new Rect ((Screen.width /2) - 200, (Screen.height /2) - 275, 400, 550),
    	new Rect ((Screen.width /2) + 200, (Screen.height /2) - 275, 400, 550)
    	};
    	
    private int selectedWindow;
    /// <summary>
    /// OnGUI draws only the first true flag in index order, so calling ShowChoice with a higher
    /// index leaves a lower one showing until Reset.
    /// </summary>
    private bool[] startGui = new bool[3];
	
	/// <summary>
	/// i must be 0 to 2, or indexing startGui throws.
	/// </summary>
	public void ShowChoice (int i)
	{
	    Debug.Log("ShowChoice:" + i);
	    selectedWindow = i;
	    startGui[i] = true;
	}
	
	public void Reset ()
	{
        startGui[0] = false;
        startGui[1] = false;
        startGui[2] = false;
	}

	void Start()
	{
		gameFlow = GameObject.Find("Game Flow").transform.GetComponent<GameFlow>();

        title = "Mission: " + towerType.ToString();
        // Each tower type gets its own block of ten window ids, e.g. a type whose value is 2 gives
        // 1020, and the slots use 1020, 1021 and 1022.
        id = 1000 + (10 * (int)towerType);
	}
	
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
		    Reset();
		}
	}

	Rect ClampToScreen(Rect r)
	{
	    r.x = Mathf.Clamp(r.x, -r.width + 32, Screen.width-32);
	    r.y = Mathf.Clamp(r.y, -r.height + 32, Screen.height-32);
	    return r;
	}
		
	void DoMyWindow (int windowID) 
	{
		GUILayout.BeginVertical();

	    GUILayout.Space(-8);
		// The tower image on the labels below uses the skin style named after the tower type.
		GUILayout.Label("Mission: " + towerType.ToString());
		GUI.Label (new Rect(56, 88, 128, 128), string.Empty, actorIcon);
		GUI.Label (new Rect(-8, 24, 256, 256), string.Empty, "Minimap");
		GUI.Label (new Rect(224, 88, 128, 128), string.Empty, towerType.ToString());
		GUI.Label (new Rect(216, 96, 256, 256), actorName);
		GUILayout.Space(200);
		GUILayout.TextArea(textLine);
		
		// Reset clears all three flags, so from the next OnGUI call no window is drawn.
		if (GUILayout.Button("Choose " + towerType.ToString()))
		{
		    Debug.Log("Button Choose " + towerType.ToString() + " pressed. Id. " + (int)towerType);
		    gameFlow.UnlockTower(towerType);
		    
		    Reset();
		}

		GUILayout.EndVertical();

		GUI.DragWindow (new Rect (0, 0, 10000, 10000));
	}
	
	void OnGUI () 
	{
	    if (startGui[0])
	    {	
            GUI.skin = mySkin;
            windowRects[0] = ClampToScreen(GUI.Window (id, windowRects[0], DoMyWindow, string.Empty));

            GUI.BeginGroup(new Rect(0, 0, 100, 100));
            GUI.EndGroup();
	    }
	    else if (startGui[1])
	    {
            GUI.skin = mySkin;
            windowRects[1] = ClampToScreen(GUI.Window (id+1, windowRects[1], DoMyWindow, string.Empty));

            GUI.BeginGroup(new Rect(0, 0, 100, 100));
            GUI.EndGroup();
	    }
	    else if (startGui[2])
	    {	
            GUI.skin = mySkin;
            windowRects[2] = ClampToScreen(GUI.Window (id+2, windowRects[2], DoMyWindow, string.Empty));

            GUI.BeginGroup(new Rect(0, 0, 100, 100));
            GUI.EndGroup();
	    }
	}
}
