/*
 * Plays the named animation clip on this object, looping it back and forth.
 */
using UnityEngine;

public class TestAnimation : MonoBehaviour 
{
	Animation anim;
	public string animationName;

	void Start () 
	{
		anim = GetComponent<Animation>();
		anim.wrapMode = WrapMode.PingPong;
		anim.Play(animationName);
	}

	void Update () 
	{
	}
}
