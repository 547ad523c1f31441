using UnityEngine;

public class EnableTowers : MonoBehaviour {
	public TurretAim[] turretAim; // Defined via inspector

	// Use this for initialization
	void Start () {
		// Every tower set in the inspector must be filled in, or Start throws.
		for (int ii = 0; ii < turretAim.Length; ii++) {
			turretAim[ii].SwitchEnable(true);
		}
	}
}
