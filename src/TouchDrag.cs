using UnityEngine;

public class TouchDrag : MonoBehaviour 
{

	private Transform currentTransform;

	void Update () 
	{
		Touch[] touches = Input.touches;
		// Every touch is handled, but they all share one currentTransform.
		for (int i = 0; i < Input.touchCount; i++)
		{
		    Ray ray = Camera.main.ScreenPointToRay(touches[i].position);
		    RaycastHit hit;
			// Touches that hit nothing within 100 units are ignored, but for their Ended phase, which
			// always lets go of the drag.
			if (Physics.Raycast(ray, out hit, 100.0f) || touches[i].phase == TouchPhase.Ended)
			{
			    switch (touches[i].phase)
				{
				    case TouchPhase.Began:
						if (hit.collider.tag == "Dragable" || hit.collider.tag == "Movable")
						{
						    currentTransform = hit.transform;
						}
					break;
				
				    case TouchPhase.Moved:
					    if (currentTransform != null)
					    {
							// Only hit.point x and z are used; height is fixed at 0.5.
							Vector3 newPosition = new Vector3(hit.point.x, 0.5f, hit.point.z);
							currentTransform.position = newPosition;
					    }
					break;
					
					case TouchPhase.Ended:
						currentTransform = null;
					break;
				}
			}
		}
	}
}
