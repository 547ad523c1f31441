/*
 * Marks a build spot as free or taken; a mobile spot, once taken, attaches the nearest tower under
 * Towers, lifts its parts one unit, turns off its own collider and then drags the tower to its
 * position every frame. When freed it turns the collider back on, so the next occupation repeats
 * the search.
 */
using UnityEngine;

public class BuildArea : MonoBehaviour
{
	public bool available = true;
	public bool mobile = false;
	
	private bool init = false;
	
	private Transform towers;
	private Transform tower;
	private Transform body;
	private float distance;
	private float bestDistance;
	
	private Transform towerPart;
	private TurretAim turretAim;
	
	void Start ()
	{
		if (mobile)
		{
			body = transform.Find("body").transform;
			towers = GameObject.Find("Towers").transform;
		}
	}
	
	void Update ()
	{
		if (mobile)
		{
			if (!available)
			{
				if (!init)
				{
					FindAttachedTower();
					collider.enabled = false;
				}
				else
				{
					tower.position = transform.position;
				}
			}
			else 
			{
				if (init)
				{	
					init = false;
					collider.enabled = true;
				}
			}
		}
	}
	
	private void FindAttachedTower ()
	{
		init = true;
		bestDistance = 10000;
		// The nearest child wins, with no distance limit.
		foreach (Transform t in towers.transform)
		{
			distance = Vector3.Distance (transform.position, t.position);
			if (distance < bestDistance)
			{
				tower = t;
				bestDistance = distance;
			}
		}
		for (int i = 0; i < tower.childCount; i++)
		{
			towerPart = tower.GetChild(i).transform;
			Vector3 pos = towerPart.position;
			pos += Vector3.up;
			towerPart.position = pos;
		}
		tower.position = transform.position;
		turretAim = tower.GetComponent<TurretAim>();
		turretAim.zone = -1;
		turretAim.onVehicle = true;
	}
}
