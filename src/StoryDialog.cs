/*
 * Shows a draggable IMGUI window that steps through story lines, one click per line, each with its
 * actor icon style and actor name. When the last line is passed or Escape is released, it either
 * ends the story through GameFlow or, if a side mission is attached, hides itself and asks a
 * question through ConfirmBox. While waiting, it polls two child receiver objects handed to the
 * confirm box, and their active state decides whether the side mission level loads or the story
 * finishes.
 */
using UnityEngine;

public class StoryDialog : MonoBehaviour 
{
	public GUISkin mySkin;
	public int id;
	private Vector2 scrollPosition;
    public bool hasSideMission;
    public bool start;
    public int offsetX;
    public int offsetY;
	private string title;
	
	public string[] textLines;
	public string[] actorIcon;
	public string[] actorName;
	 
	private Transform dialogs;
	public string questionToPlayer = string.Empty;
	public Rect windowRect = new Rect ((Screen.width /2) - 200, (Screen.height /2) - 275, 400, 550);

	private GameFlow gameFlow;
	
	/// <summary>
	/// Indexes textLines, actorIcon and actorName together, so the two actor arrays need at least
	/// as many entries as textLines.
	/// </summary>
	private int currentLine;
	private float cooldown;
	
	/// <summary>
	/// Receivers are checked at most once per 0.1 seconds of accumulated frame time.
	/// </summary>
	private float maxConfirmTimer = 0.1f;
	private ConfirmBox confirmBox;
	private GameObject receiverReady;
	private GameObject receiverAnswer;
	private bool waitConfirm;
	private float currentConfirmTimer;
	
	private LoadLevel loadLevel;
	
	void Start()
	{
		gameFlow = GameObject.Find("Game Flow").transform.GetComponent<GameFlow>();
        if (start)
        { 
            title = "   Mission " + (gameFlow.currentMission + 1) + ": start";
        }
        else
        {
            title = " Mission " + (gameFlow.currentMission + 1) + ": completed";
        }
        if (hasSideMission)
        {
            Time.timeScale = 1.0f;

            confirmBox = GameObject.Find("Confirm Box").GetComponent<ConfirmBox>();
            receiverReady = transform.Find("Receiver Ready").gameObject;
		    receiverAnswer = transform.Find("Receiver Answer").gameObject;
		
		    // Both receivers start inactive because CheckConfirm reads their active state as the
		    // reply, so a leftover active state would be taken as an answer.
		    receiverReady.SetActive(false);
		    receiverAnswer.SetActive(false);
        }
	}
	
	Rect ClampToScreen(Rect r)
	{
	    // Keeps at least 32 pixels of the window on screen, e.g. with width 400 on a 1024-wide
	    // screen x is held between -368 and 992.
	    r.x = Mathf.Clamp(r.x, -r.width + 32, Screen.width-32);
	    r.y = Mathf.Clamp(r.y, -r.height + 32, Screen.height-32);
	    return r;
	}
	
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (hasSideMission)
			{
				// Sets the line back so the dialog reopens at its first line.
				currentLine = 0;
				confirmBox.Ask(questionToPlayer, receiverReady, receiverAnswer);
			
				waitConfirm = true;
			}
			else
			{
				Reset();
				gameFlow.FinishedStory();
			}
		}
		
		if (waitConfirm)
		{
			CheckConfirm();
		}
	}
	
	void DoMyWindow (int windowID) 
	{
		GUILayout.BeginVertical();

		// An empty button covering the whole 400x550 window makes any click on it advance the
		// line.
		if (GUI.Button(new Rect(0, 0, 400, 550), string.Empty))
		{
			currentLine++;
			
			// Both branches set currentLine back to 0 before the drawing below, so the arrays are
			// never indexed past their end.
			if (currentLine >= textLines.Length)
			{			
				if (hasSideMission)
				{
					currentLine = 0;
					confirmBox.Ask(questionToPlayer, receiverReady, receiverAnswer);
				
					waitConfirm = true;
				}
				else
				{
					Reset();
					gameFlow.FinishedStory();
				}
			}
		}

		GUILayout.Space(-8);
		GUILayout.Label(title);
		// The icon is drawn with the skin style named by actorIcon for this line.
		GUI.Label (new Rect(56, 88, 128, 128), string.Empty, actorIcon[currentLine]);
		GUI.Label (new Rect(-8, 24, 256, 256), string.Empty, "Minimap");
		GUI.Label (new Rect(116, 96, 256, 256), actorName[currentLine]);
		GUILayout.Space(200);
		GUILayout.TextArea(textLines[currentLine]);
		
		GUILayout.EndVertical();
		
		GUI.DragWindow (new Rect (0, 0, 10000, 10000));
	}

	void OnGUI () 
	{	
		// While an answer is awaited the dialog window is not drawn.
		if (!waitConfirm)
		{
			GUI.skin = mySkin;
			windowRect = ClampToScreen(GUI.Window (id, windowRect, DoMyWindow, string.Empty));
				
			GUI.BeginGroup(new Rect(0, 0, 100, 100));
		
			GUI.EndGroup();
		}
	}
	
	void CheckConfirm()
	{
		currentConfirmTimer += Time.deltaTime;
		
		if (currentConfirmTimer > maxConfirmTimer)
		{
			currentConfirmTimer = 0;
			
			// Nothing happens until Receiver Ready is active. If Receiver Answer is active too,
			// the side mission level is loaded, and otherwise the story finishes.
			if (receiverReady.activeSelf)
			{
				if (receiverAnswer.activeSelf)
				{
					Screen.showCursor = true;
					loadLevel = GameObject.Find("Load Level").transform.GetComponent<LoadLevel>();
					loadLevel.Loading(gameFlow.GetSideMission());
				}
				else
				{
					Reset();
					gameFlow.FinishedStory();
				}
			}
		}
	}
	
	void Reset()
	{
		currentLine = 0;
		
		if (hasSideMission)
		{
			waitConfirm = false;
		
			receiverReady.SetActive(false);
			receiverAnswer.SetActive(false);
		}
	}
}
