/*
 * Keeps this object on the tower passed to SetTower while that tower's TurretAim is selected, and
 * parks it at the Out Of Sight object otherwise or after Reset.
 */
using UnityEngine;

public class TargetTower : MonoBehaviour 
{
	private Transform currentTower;
	private TurretAim turretAim;
	
	private Transform outOfSight;

	void Start ()
	{
		outOfSight = GameObject.Find("Out Of Sight").transform;
	}

	public void SetTower (Transform newTower)
	{
		currentTower = newTower;
		// A tower without TurretAim leaves this null, and Update then treats it like no tower.
		turretAim = currentTower.GetComponent<TurretAim>();
	}
	
	public void Reset ()
	{
		currentTower = null;
		turretAim = null;
	}

	void Update () 
	{
		if (turretAim != null)
		{
			if (turretAim.selected)
			{
				transform.position = currentTower.position;
			}
			else
			{
				transform.position = outOfSight.position;
			}
		}
		else
		{
			transform.position = outOfSight.position;
		}
	}
}
