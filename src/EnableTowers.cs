using UnityEngine;

public class EnableTowers : MonoBehaviour {
	public TurretAim[] turretAim; // Defined via inspector

	// Use this for initialization
	void Start () {
		// Every tower set in the inspector must be filled in, or Start throws.
		for (int i = 0; i < turretAim.Length; i++) {
			turretAim[i].SwitchEnable(true);
		}
	}
}
