/*
 * Places a tower's context menu. SetTower attaches it to a tower, and Update keeps it at that
 * tower's viewport position. The menu hides and resets once when the tower is gone, has left
 * Towers or is no longer selected. The menu, upgrade and target panels are shown by moving them to
 * this object's position and hidden by parking them at hiddenV. The toggles read currentTower, so
 * SetTower must come first.
 */
using UnityEngine;

public class MenuTower : MonoBehaviour {
	private Transform currentTower;
	private Vector3 offset = Vector3.up;
	private TurretAim turretAim;
	private Transform menu;
	private Transform upgrade;
	private Transform target;
	private bool hidden = true;
	private bool beenReset;
	private Transform towers;
	/// <summary>
	/// Far-off parking position that hides a panel.
	/// </summary>
	private Vector3 hiddenV = new Vector3(0, 2000, 0);
	private bool hiddenMenu = true;
	private bool hiddenUpgrade = true;
	private bool hiddenTarget = true;
	private SimpleActivatorMenu camSettings;
	private Button button;

	
	void Start () {
		menu = transform.Find ("Menu").transform;
		upgrade = transform.Find ("Upgrade").transform;
		target = transform.Find ("Target").transform;
		towers = GameObject.Find ("Towers").transform;
		camSettings = GameObject.Find ("Camera Switcher (Mobile)").transform.GetComponent<SimpleActivatorMenu> ();
		Reset ();
	}
	
	public void SetTower (Transform newTower) {
		currentTower = newTower;
		turretAim = currentTower.GetComponent<TurretAim>();
		menu.position = transform.position;
		hidden = false;
		// Clearing beenReset lets the next hide run Reset exactly once.
		beenReset = false;
	}
	
	public void Reset () {
		currentTower = null;
		turretAim = null;
		transform.position = Camera.main.WorldToViewportPoint(hiddenV);
		menu.position = hiddenV;
		upgrade.position = hiddenV;
		target.position = hiddenV;
		hidden = true;
		hiddenMenu = true;
		hiddenUpgrade = true;
		hiddenTarget = true;
		beenReset = true;
	}
	
	public void ToggleMenu(){
		hiddenMenu = !hiddenMenu;
		if (hiddenMenu) {
			menu.position = hiddenV;
		} else {
			menu.position = transform.position;
		}
		// Re-anchors the menu above the tower after a toggle.
		transform.position = Camera.main.WorldToViewportPoint (currentTower.position + offset);
	}
	
	public void ToggleUpgrade () {
		hiddenUpgrade = !hiddenUpgrade;
		if (hiddenUpgrade) {
			upgrade.position = hiddenV;
		} else {
			upgrade.position = transform.position;
			ForceUpdateButtons (upgrade);
		}
		transform.position = Camera.main.WorldToViewportPoint (currentTower.position + offset);
	}
	
	public void ToggleTarget () {
		hiddenTarget = !hiddenTarget;
		if (hiddenTarget) {
			target.position = hiddenV;
		}else{
			target.position = transform.position;
			ForceUpdateButtons (target);
		}
		transform.position = Camera.main.WorldToViewportPoint (currentTower.position + offset);
	}
	
	void Update () {
		if (currentTower == null || turretAim == null 
		    || currentTower.parent != towers 
		    || !turretAim.selected) {
			hidden = true;
		}
		if (!hidden) {
			transform.position = Camera.main.WorldToViewportPoint(currentTower.position + offset);
		} else {
			if (!beenReset) {
				Reset ();
			}
		}
	}
	/// <summary>
	/// Refreshes the Button on each child of the panel; every child must carry one.
	/// </summary>
	private void ForceUpdateButtons (Transform parentButtons) {
		foreach (Transform child in parentButtons) {
			button = child.GetComponent<Button>();
			button.ForceUpdate();
		}
	}
}
