// Stand-in for the standard assets' auto camera rig: the rig follows its target's position.
using UnityEngine;

public class AutoCam : MonoBehaviour
{
	Transform target;

	public void SetTarget(Transform t)
	{
		target = t;
	}

	void Update()
	{
		if (target)
			transform.position = target.position;
	}
}
