/*
 * Each frame, reads the GUI texture's pixel inset and copies its x and y into a stored position,
 * first taken from the Button transform.
 */
using UnityEngine;

[RequireComponent(typeof(GUIElement))]
public class FloatingButton : MonoBehaviour {

 private Button m_Button;
 private Rect recTexture;
 private Vector3 positionButton;
 
	void OnEnable ()
	{
 		m_Button = GetComponent<Button>();
	    recTexture = guiTexture.pixelInset;
		positionButton = m_Button.transform.position;
	}

	void Update ()
	{
		recTexture = guiTexture.pixelInset;
		positionButton.x = recTexture.x;
		positionButton.y = recTexture.y;
	}
}
