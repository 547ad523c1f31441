/*
 * Shows a yes/no window and reports the answer by toggling the two GameObjects passed to Ask. The
 * first is inactive while the question is open and becomes active once it is answered. The second
 * is left active only for Yes. Callers poll these objects instead of receiving a callback.
 */
using UnityEngine;

public class ConfirmBox : MonoBehaviour 
{
	public bool showCursor = true;
	public GUISkin mySkin;
	private bool GuiOn;
	private string question;
	private bool answer;
	private bool pressedEscapeBefore;
	private GameObject receiverReady;
	private GameObject receiverAnswer;
	private Rect windowRect = new Rect(Screen.width/2 - 200, Screen.height - 200, 400, 550);	
	private float cooldown;
	private float oldSpeed = 1;

	public void Ask(string q, GameObject r, GameObject a)
	{	
		question = q;
		receiverReady = r;
		receiverAnswer = a;
		GuiOn = true;
		// Cooldown restarts here, and Escape counts as No only once it exceeds 0.5, so an Escape
		// release right after asking is ignored.
		cooldown = 0;
		receiverReady.SetActive(false);
		if (showCursor == false)
			Screen.showCursor = true;
				
	}
		
	public void Reset()
	{
		// Closing an open box counts as No, so a polling caller still sees receiverReady become
		// active.
		if (GuiOn)
		{
		answer = false;
		Answered();
		if (showCursor == false)
			Screen.showCursor = false;
		}
	}
	
	private void Answered()
	{
		GuiOn = false;
		pressedEscapeBefore = false;
		receiverReady.SetActive(true);
		// The cursor that Ask showed is hidden again once answered.
		if (showCursor == false)
			Screen.showCursor = false;
		receiverAnswer.SetActive(answer);
	}
		
	private Rect ClampToScreen(Rect r)
	{
	    r.x = Mathf.Clamp(r.x, - r.width + 32, Screen.width - 32);
	    r.y = Mathf.Clamp(r.y, - r.height + 32, Screen.height - 32);
    	return r;
	}
	
	private void DoMyWindow(int windowID) 
	{

		GUILayout.BeginVertical();
		GUILayout.Label(question);

			if (GUILayout.Button("[Y]es") || Input.GetKeyUp("y"))
				{
					answer = true;
					Answered();
				}
			else if (GUILayout.Button("[N]o") || Input.GetKeyUp("n") ||
				(Input.GetKeyUp(KeyCode.Escape) && cooldown > 0.5f))
				{
					answer = false;
					Answered();
				}
		
		GUILayout.EndVertical();
		GUI.DragWindow(new Rect(0,0,10000,10000));	
		
	}
	
	private void OnGUI()
	{
		if (GuiOn)
		{
			GUI.skin = mySkin;
			windowRect = ClampToScreen(GUI.Window(3, windowRect, DoMyWindow, string.Empty));
			GUI.BeginGroup(new Rect(0, 0, 100, 100));//required for Flash version
	
			GUI.EndGroup();	
			
			cooldown+= Time.deltaTime;
		}
	}
	
}
