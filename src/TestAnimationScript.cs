/*
 * Plays the turret's activate, deactivate, slow-fire or fast-fire animation on the object named
 * SciencePoliceTurret while A, D, F or G is held.
 */
using UnityEngine;

[System.Serializable]
public class TestAnimationScript : MonoBehaviour
{
	public virtual void Update ()
	{
		// GetKey stays true while the key is held, so the name lookup and Play call repeat every
		// frame.
		if(Input.GetKey(KeyCode.A)) GameObject.Find("SciencePoliceTurret").animation.Play("TurretActivate");
		if(Input.GetKey(KeyCode.D)) GameObject.Find("SciencePoliceTurret").animation.Play("TurretDeactivate");
		if(Input.GetKey(KeyCode.F)) GameObject.Find("SciencePoliceTurret").animation.Play("SlowFire");
		if(Input.GetKey(KeyCode.G)) GameObject.Find("SciencePoliceTurret").animation.Play("FastFire");
	}
}
