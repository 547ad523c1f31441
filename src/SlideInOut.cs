/*
 * Slides this object into view in front of a destination and back out to an origin. ToggleMap
 * flips onScreen, places the starting and stopping point transforms and arms the slide. Update
 * then runs SlideView, which moves the object along an arc between the two points and eases its
 * rotation toward the stopping point's. While on screen, each finished pass picks a new
 * camera-facing rotation with small jitter and a random shorter duration, so the object keeps
 * drifting; off screen the slide stops.
 */
using UnityEngine;

public class SlideInOut : MonoBehaviour {

	private Vector3 offsetRandom;
	private Vector3 offsetStart;
	private Vector3 offsetStop;
	private Vector3 center;	
	private float slideTimer;
	private float startTime;
	private float fracComplete;

	public Transform destination;
	public bool isCamera = true;
	public float journeyTime = 4f;
	public float randomFactor = 10f;
	public bool slideIntoView;
	public float endingAngleForward;
	public float endingAngleUp = 180f;
	public float endingAngleRight = 90f;
	public float distance = 8f;
	public string mapStartingPointName = "Map Starting Point";
	public string mapStopingPointName = "Map Stoping Point";
	public bool useShowMapSound = true;
	public Transform origin;
	public bool useParent;
	public bool destinationDefinedByName;

	private Transform mapStartingPoint;	
	private Transform mapStopingPoint;		
	private Transform showMapSound;
	private SimpleActivatorMenu camSettings;
	private bool onScreen;
	private float tempJourneyTime;
	private float randomX;
	private float randomY;
	private float randomZ;


	// Use this for initialization
	void Start () {
		// With useParent, the parent transform serves as the starting point and ToggleMap moves
		// it.
		if (useParent) {
			mapStartingPoint = transform.parent;
		} else {
			mapStartingPoint = GameObject.Find (mapStartingPointName).transform;
		}
		mapStopingPoint = GameObject.Find (mapStopingPointName).transform;

		if (useShowMapSound) {
			showMapSound = transform.Find ("Show Map Sound").transform;
			showMapSound.gameObject.SetActive(false);
		}

		if (isCamera) {
			camSettings = GameObject.Find ("Camera Switcher (Mobile)").transform.GetComponent<SimpleActivatorMenu>();
		}

		if (destinationDefinedByName) {
			destination = mapStopingPoint;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (slideIntoView) {
				SlideView ();		
		}	
	}

	/// <summary>
	/// Each random offset lies between -randomFactor and randomFactor (10 gives -10 to 10), and the
	/// same values also tilt the ending angles in degrees.
	/// </summary>
	public void ToggleMap () {
		onScreen = !onScreen;
		if (useShowMapSound) {
			showMapSound.gameObject.SetActive(true);
		}
		startTime = Time.time;
		slideIntoView = true;
		slideTimer = 0f;
		tempJourneyTime = journeyTime;
		randomX = Random.value * 2f * randomFactor - randomFactor;
		randomY = Random.value * 2f * randomFactor - randomFactor;
		randomZ = Random.value * 2f * randomFactor - randomFactor;
		offsetRandom = new Vector3(randomX, randomY, randomZ);
		// Switches the camera switcher back to its first camera before the slide starts.
		if (isCamera) {
			camSettings.Reset();
		}
		if (onScreen) {
			mapStartingPoint.position = destination.position + offsetRandom + destination.forward * distance;
			
			mapStopingPoint.position = destination.position + destination.forward * distance;

			mapStopingPoint.rotation = destination.rotation;
			mapStopingPoint.rotation *= Quaternion.AngleAxis (endingAngleForward + randomX, Vector3.forward);
			mapStopingPoint.rotation *= Quaternion.AngleAxis (endingAngleUp + randomY, Vector3.up);
			mapStopingPoint.rotation *= Quaternion.AngleAxis (endingAngleRight + randomZ, Vector3.right);
			// map in front of destination
			transform.position = mapStartingPoint.position;
			// reset starting rotation to be a slide animation (partially done here, finalize it in SlideView function)
			transform.rotation = Random.rotation;
		} else {
			// slide the map back to its origin
			mapStopingPoint.position = origin.position;

			// Going out, the start is the in-view spot and the end is the origin, with a random
			// final rotation.
			mapStartingPoint.position = destination.position + destination.forward * distance;
			mapStopingPoint.rotation = Random.rotation;
		}
	}

	public bool OnScreen () {
		return onScreen;
	}

	// slide a transform into view
	void SlideView() {
		// create the rotation animation----------------------------------------------
		if (tempJourneyTime == journeyTime) {
			// Center position between start and end strets our circular animation
			center = (mapStartingPoint.position + mapStopingPoint.position) * 0.5f;
			// Shifting the center one unit along +x keeps the two offsets from being exactly
			// opposite, so Slerp swings the position around the center.
			center -= new Vector3(-1f,0,0);
			
			offsetStart = mapStartingPoint.position - center;
			offsetStop = mapStopingPoint.position - center;

			// Vector3.Slerp clamps this fraction to 1, so the object holds at the stop point once
			// the journey time has passed.
			fracComplete = (Time.time - startTime) / tempJourneyTime;
			// Set position along circular path
			transform.position = Vector3.Slerp(offsetStart, offsetStop, fracComplete);
			// add back center offset
			transform.position += center;
		}

		// Each frame covers a deltaTime fraction of the remaining angle, so the rotation eases out
		// rather than finishing on time.
		transform.rotation = Quaternion.Slerp(transform.rotation, mapStopingPoint.rotation, Time.deltaTime);

		// after animation is finished
		if (slideTimer >= tempJourneyTime) {
			// if the map is now on screen
			if (onScreen) {
				// set the rotation to equal to the camera's rotation, adjusted by slightly randomized ending angles
				mapStopingPoint.rotation = Camera.main.transform.rotation;
				// With randomFactor 10, the jitter is between -0.5 and 0.5 degrees.
				randomX = Random.value * randomFactor * 0.1f-  randomFactor * 0.05f;
				randomY = Random.value * randomFactor * 0.1f -  randomFactor * 0.05f;
				randomZ = Random.value * randomFactor * 0.1f -  randomFactor * 0.05f;
				mapStopingPoint.rotation *= Quaternion.AngleAxis (endingAngleForward + randomX, Vector3.forward);
				mapStopingPoint.rotation *= Quaternion.AngleAxis (endingAngleUp + randomY, Vector3.up);
				mapStopingPoint.rotation *= Quaternion.AngleAxis (endingAngleRight + randomZ, Vector3.right);
				startTime = Time.time;
				slideTimer = 0f;
				tempJourneyTime = Random.value * journeyTime;
			} else {			
				slideIntoView = false;
			}
		}
		slideTimer += Time.deltaTime;		
	}
}
