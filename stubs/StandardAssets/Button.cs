// Stand-in for the standard assets' on-screen button: pressed when the left mouse button is
// released over its object's GUIElement; the element's screen rect is taken when the button is
// switched on and again on ForceUpdate().
using System.Collections.Generic;
using UnityEngine;

public class Button : MonoBehaviour
{
	internal static readonly List<Button> live = new List<Button>();
	Rect rect;

	void OnEnable()
	{
		ForceUpdate();
		live.Add(this);
	}

	void OnDisable()
	{
		live.Remove(this);
	}

	public void ForceUpdate()
	{
		rect = GetComponent<GUIElement>().GetScreenRect();
	}

	internal bool Pressed()
	{
		return this && Input.GetMouseButtonUp(0) && rect.Contains(Input.mousePosition);
	}
}
