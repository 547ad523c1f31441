using UnityEngine;

/// <summary>
/// Cycles camera rigs, where index 0 is the reset camera and index 1 follows the selected tower.
/// </summary>
public class SimpleActivatorMenu : MonoBehaviour {
	public GameObject[] objects;

	private int currentActiveObject;
	private AutoCam autoCam;
	private GameObject targetObj;
	private int nextActiveObject;
	private GameFlow gameFlow;
	private Transform destroyedTowerParent;
	private Transform targetTrans;

	void Start () {
		gameFlow = GameObject.Find ("Game Flow").transform.GetComponent<GameFlow> ();
		destroyedTowerParent = GameObject.Find("Destroyed Towers").transform;
	}
	
	void OnEnable() {
		currentActiveObject = 0;
	}

	void Update () {
		// switch between cameras by button
		if (CrossPlatformInput.GetButtonDown ("Zoom")) {
			// Wraps back to index 0 after the last camera rig.
			nextActiveObject = currentActiveObject + 1 >= objects.Length ? 0 : currentActiveObject + 1;
			CheckCamSettings ();
		}

		//reset camera on button, or if (object index is not 0) and (camera trying to follow a destroyed tower)
		if (CrossPlatformInput.GetButtonDown("Home") || ( currentActiveObject != 0 && targetTrans != null && (targetTrans.parent == destroyedTowerParent))) {
			Reset();
		}
	}

	public void Reset () {
		nextActiveObject = 0;
		CheckCamSettings();	
	}

	void CheckCamSettings () {
		for (int i = 0; i < objects.Length; i++) {
			// Exactly one rig is active at a time.
			objects[i].SetActive (i == nextActiveObject);
		}
		currentActiveObject = nextActiveObject;

		if (currentActiveObject == 0) { // that's a good object. it's called "Reset Camera". just sayin.
			objects[currentActiveObject].transform.position = gameFlow.GetCamResetPos().position;
			objects[currentActiveObject].transform.rotation = gameFlow.GetCamResetPos().rotation;
		}
		
		if (currentActiveObject == 1) { // find the "tower selected" and follow that one
			targetObj = GameObject.FindGameObjectWithTag("TowerSelected");
			// If no tower is tagged as selected, the follow camera is enabled with its previous
			// target unchanged.
			if (targetObj) {
				autoCam = objects[currentActiveObject].transform.GetComponent<AutoCam>();
				targetTrans = targetObj.transform;
				autoCam.SetTarget (targetTrans);
			}
		}
	}
}
