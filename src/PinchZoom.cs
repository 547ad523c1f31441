using UnityEngine;

// Controll orthographic and perspective zoom via pinch gesture and scroll wheel on mac and pc.
public class PinchZoom : MonoBehaviour {
	private float zoomAmount = 0;
	
    // touch being touches
	Touch touchZero;
	Touch touchOne;


	// touch prev position
    Vector2 touchZeroPrevPos;
	Vector2 touchOnePrevPos;


	float prevTouchDeltaMag;
	float touchDeltaMag;


	float deltaMagnitudeDiff;

	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.5f;              // The rate of change of the orthographic size in orthographic mode.
    
    private float maxToClamp = 10;
    
    private float rotSpeed = 10f;

	void Update ()
	{
		if (Input.touchCount == 2) {
			// Store both touches.
			touchZero = Input.GetTouch(0);
			touchOne = Input.GetTouch(1);
		
		    // Find the position in the previous frame of each touch.
			touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
            
            
            // Find the magnitude of the vector (the distance) between the touches in each frame.
 			prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
 			touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

			// Find the difference in the distances between each frame.
			deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			// Only an exact two-finger touch zooms. Any other touch count falls through to the
			// scroll wheel.
			UpdateCamera();
		}

    // this is for those black boxes like chrome or just mouse scroll
		else if (Input.GetAxis("Mouse ScrollWheel") != 0)
		{
			// this is to transform that unit increase from 0.1 to a higher increase
			deltaMagnitudeDiff = -1 * Input.GetAxis("Mouse ScrollWheel") * 100;	

			UpdateCamera();
		}

	}

	void UpdateCamera()
	{
		// If the camera is orthographic, change the orthographic size based on the change in distance between the touches.
		if (Camera.main.isOrthoGraphic)
		{
		  	// The change is applied before the floor, so one large step cannot leave the size
		  	// under 20.
		  	Camera.main.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
		
		  	// Make sure the orthographic size never drops below 20.
		  	Camera.main.orthographicSize = Mathf.Max(Camera.main.orthographicSize, 20f);
		}
    
		// Otherwise change the field of view based on the change in distance between the touches.
	  	else
	  	{
			Camera.main.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
		
		  	// Clamp the field of view to make sure it's between 10 and 90.
		  	Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView, 10, 90f);
	 	}
    }
}
