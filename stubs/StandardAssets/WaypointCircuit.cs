// Stand-in for the standard assets' waypoint circuit: the waypoints are its children, in order.
using UnityEngine;

public class WaypointCircuit : MonoBehaviour
{
	public Transform[] Waypoints
	{
		get
		{
			Transform[] w = new Transform[transform.childCount];
			for (int i = 0; i < w.Length; i++)
				w[i] = transform.GetChild(i);
			return w;
		}
	}
}
