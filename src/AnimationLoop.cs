/*
 * Makes this object's legacy Animation loop and, when a clip name is given, sets that clip's
 * speed.
 */
using UnityEngine;

public class AnimationLoop : MonoBehaviour
{
	public string animName = string.Empty;
	public float animSpeed = 1f;
	// Use this for initialization
	void Start ()
	{
		animation.wrapMode = WrapMode.Loop;
		if (animName != string.Empty)
		{
			animation[animName].speed = animSpeed;
		}
	}
}
