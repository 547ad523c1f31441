/*
 * Shows text in a GUI window that slides down for animationSpeed seconds, stays for duration
 * seconds, slides back for animationSpeed seconds and then hides; ShowText restarts that cycle
 * with new text.
 */
using UnityEngine;

public class AnimatedGuiText : MonoBehaviour
{
	public GUISkin mySkin;
	
	private enum TextState {Hidden, SlidingInn, Showing, SlidingOut};
	
	public string display = string.Empty;
	public float duration = 5f;
	public float animationSpeed = 1f;
	
    Vector2 scrollPosition;
	private float cooldown = 0;
	
	/// <summary>
	/// The window starts 550 px above the screen and its label sits 475 px down inside it, so only
	/// the lower part comes into view.
	/// </summary>
	private Rect windowRect = new Rect((Screen.width / 2) - 275, -550f, 400, 550);
	private TextState textState = TextState.SlidingInn;
	private float originalY = -550f;
	
	private bool reset = false;
	
	public void ShowText (string text)
	{
		textState = TextState.SlidingInn;
		cooldown = animationSpeed;
		display = text;
	}
	
	
	void Start ()
	{
		ShowText (display);
	}
	
	
	void Update ()
	{
		if (textState != TextState.Hidden) 
		{
			if (cooldown <= 0)
			{
				if (textState == TextState.SlidingInn)
				{
					textState = TextState.Showing;
					cooldown = duration;
				}
				else if (textState == TextState.Showing)
				{
					textState = TextState.SlidingOut;
					cooldown = animationSpeed;
				}
				else if (textState == TextState.SlidingOut)
				{
					textState = TextState.Hidden;
				}
			}
			else
			{
				cooldown -= Time.deltaTime;
			}	
		}
	}
	
	Rect ClampToScreen(Rect r)
	{
		if (textState == TextState.SlidingInn)
		{
			// The shift is per frame, so over animationSpeed seconds the window moves about 25 px;
			// the floor at originalY stops sliding out from passing the start position.
			r.y += 25 * Time.deltaTime / animationSpeed;
		}
		if (textState == TextState.SlidingOut)
		{
			r.y -= 25 * Time.deltaTime / animationSpeed;
		}
		if (r.y < originalY)
		{
			r.y = originalY;
		}
		return r;
	}
	
	
    void DoMyWindow (int windowID) 
	{
		GUILayout.BeginVertical ();
		GUILayout.Space (475f);
		GUILayout.Label (display);
		GUILayout.EndVertical();
    }
	
    void OnGUI() {
       	if (textState != TextState.Hidden) 
		{
			
			GUI.skin = mySkin;
			
			// GUI.Window returns the possibly dragged rect, which is shifted and kept for the next
			// frame.
			windowRect = ClampToScreen (
				GUI.Window (20, windowRect, DoMyWindow, string.Empty)
			);
			
			GUI.BeginGroup (new Rect (0, 0, 100, 100));
			GUI.EndGroup ();
		}
    }
}
