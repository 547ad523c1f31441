// Stand-in for the standard assets' waypoint progress tracker: keeps the object's child
// "Waypoint Target Object" on the next waypoint of the circuit and moves on to the following one
// (wrapping round) when the object comes within reachDistance of it on the ground plane.
using UnityEngine;

public class WaypointProgressTracker : MonoBehaviour
{
	public float reachDistance = 1f;
	public int progressNum;
	WaypointCircuit circuit;
	Transform target;

	public void SetCircuit(WaypointCircuit c)
	{
		circuit = c;
	}

	public void Reset(int p)
	{
		progressNum = p;
		Update();
	}

	void Update()
	{
		if (!circuit)
			return;
		if (!target)
			target = transform.Find("Waypoint Target Object");
		Transform[] w = circuit.Waypoints;
		Vector3 d = w[progressNum].position - transform.position;
		d.y = 0;
		if (d.magnitude < reachDistance)
			progressNum = (progressNum + 1) % w.Length;
		target.position = w[progressNum].position;
	}
}
