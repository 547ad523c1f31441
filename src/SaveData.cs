/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class SaveData : MonoBehaviour {


	void Start ()
	{
	}
	
	void Update ()
	{
		
	}
}
