/*
 * Escape opens a confirm box, and a yes answer loads the menu level, or quits if the menu is
 * already loaded. ConfirmBox answers by activating two child receiver objects, which CheckConfirm
 * polls every 0.1 s while waiting.
 */
using UnityEngine;

public class QuitToMenu: MonoBehaviour {
	
	public string level = "Start";
	public string quitString = "EXIT TO MENU?";
	private ConfirmBox confirmBox;
	private GameObject receiverReady;
	private GameObject receiverAnswer;
	
	private bool waitConfirm;
	private float maxConfirmTimer = 0.1f;
	private float currentConfirmTimer;
	private LoadLevel loadLevel;
	
	void Awake() {
		
		// Restores normal time so that the scaled deltaTime in CheckConfirm advances after a
		// paused scene.
		Time.timeScale = 1;
		confirmBox = GameObject.Find("Confirm Box").GetComponent<ConfirmBox>();
		receiverReady = transform.Find("Receiver Ready").gameObject;
		receiverAnswer = transform.Find("Receiver Answer").gameObject;
		receiverReady.SetActive(false);
		receiverAnswer.SetActive(false);
	}
	
	void Update() {
		
		if (waitConfirm) {
			CheckConfirm();
		} else if (Input.GetKeyUp(KeyCode.Escape)) {
			waitConfirm = true;
			// In the menu level itself, Escape asks to quit instead.
			if (Application.loadedLevelName == level) {
				quitString = "QUIT GAME?";
			}
			confirmBox.Ask(quitString, receiverReady, receiverAnswer);
		}
	}
	
	void CheckConfirm() {
		currentConfirmTimer += Time.deltaTime;
		
		if (currentConfirmTimer > maxConfirmTimer) {
			currentConfirmTimer = 0;
			// Ready without Answer only ends the wait; Ready with Answer also leaves or quits.
			if (receiverReady.activeSelf) {
				if(receiverAnswer.activeSelf) {
					Screen.showCursor = true;
					if (Application.loadedLevelName != level) {
						loadLevel = GameObject.Find("Load Level").transform.GetComponent<LoadLevel>();
						loadLevel.Loading(level);
					} else {
						Application.Quit();
					}

				} 
				Reset();
				
			}
		}
	}
	
	void Reset() {
		waitConfirm = false;
		receiverReady.SetActive(false);
		receiverAnswer.SetActive(false);
	}
}
